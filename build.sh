#!/usr/bin/env bash
# Builds every project of the solution and runs all tests: ./build.sh
set -euo pipefail
cd "$(dirname "$0")"
# The local feed: placeholder packages from stubs/ that the first restore needs.
mkdir -p stubs/feed
if [ ! -f stubs/feed/Microsoft.Data.SqlClient.SNI.2.0.0.nupkg ]; then
  dotnet pack stubs/Microsoft.Data.SqlClient.SNI/Microsoft.Data.SqlClient.SNI.csproj -o stubs/feed -v q -nologo
fi
dotnet build PrilaDex.WebAPI.sln -nologo -v q
# The configurator tests open WinForms windows: the tests run under a virtual display, which must not
# reset (and refuse connections for a moment) when another test process closes its own connection.
xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" dotnet test PrilaDex.WebAPI.sln --no-build -nologo
