/*
 * Retries a versioned request against a default API version when the first attempt fails as
 * unsupported. Paths without a version segment pass straight through. Otherwise the request is
 * sent once. If it is a GET or HEAD (or any method when allowed) and the response is a 404 or 400
 * whose body contains "UnsupportedApiVersion", the segment is rewritten to the default version.
 * The request is then marked, its routing data is cleared, and it is sent again. The retry
 * response is tagged with the source and target versions, and the original URI is put back.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Versioning
{
  public sealed class ApiVersionFallbackHandler : DelegatingHandler
  {
    /// <summary>
    /// Matches "/v2/" or "/v1.5/", capturing "2" or "1.5"; the trailing slash is required, so a
    /// path ending in "/v2" does not match.
    /// </summary>
    private static readonly Regex VersionSegment = new(@"/v(?<version>\d+(?:\.\d+)?)/", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    private readonly string _defaultVersion;
    private readonly bool _onlySafeMethods;
    /// <summary>
    /// This header is added before the retry; a request that already carries it is never retried
    /// again, which stops repeated fallback.
    /// </summary>
    private const string FallbackMarker = "X-ApiVersion-Fallback-Applied";

    public ApiVersionFallbackHandler(string defaultVersion, bool onlySafeMethods = true)
    {
      _defaultVersion = defaultVersion ?? throw new ArgumentNullException(nameof(defaultVersion));
      _onlySafeMethods = onlySafeMethods;
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
      if (request == null) throw new ArgumentNullException(nameof(request));

      if (!HasUrlVersion(request.RequestUri))
      {
        return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
      }

      HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

      if (request.Headers.Contains(FallbackMarker))
      {
        return response;
      }

      // Only GET and HEAD are retried by default, since resending other methods may repeat their
      // effects.
      if (_onlySafeMethods && request.Method != HttpMethod.Get && request.Method != HttpMethod.Head)
      {
        return response;
      }

      bool isVersionError = response.StatusCode == HttpStatusCode.NotFound
                            || response.StatusCode == HttpStatusCode.BadRequest;
      isVersionError = isVersionError && response.Content != null;

      if (isVersionError)
      {
        string content = await response.Content.ReadAsStringAsync();
        isVersionError = content.Contains("UnsupportedApiVersion");
      }

      if (!isVersionError)
      {
        return response;
      }

      string from = ExtractVersion(request.RequestUri) ?? "unknown";
      // Replace rewrites every matching segment; with default "1", "/api/v3/items" becomes
      // "/api/v1/items".
      Uri newUri = RewriteVersionSegment(request.RequestUri, _defaultVersion);

      request.Headers.Add(FallbackMarker, "true");
      var original = request.RequestUri;
      request.RequestUri = newUri;
      // Without clearing the route data, the second send would reuse the route matched for the old
      // URI.
      request.GetRequestContext().RouteData = null; request.Properties.Remove(System.Web.Http.Hosting.HttpPropertyKeys.HttpRouteDataKey); request.Properties.Remove("MS_RoutingContext"); // ponowne wyznaczenie trasy

      try
      {
        HttpResponseMessage retryResponse = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        // The header is added only when absent, so a value set further down the pipeline is kept;
        // a retry from 3 to 1 gives "from=3,to=1".
        if (!retryResponse.Headers.Contains("X-ApiVersion-Fallback"))
        {
          retryResponse.Headers.Add("X-ApiVersion-Fallback", $"from={from},to={_defaultVersion}");
        }
        return retryResponse;
      }
      finally
      {
        // The client's URI is restored even if the retry throws, but the marker header stays on
        // the request.
        request.RequestUri = original;
      }
    }

    private static bool HasUrlVersion(Uri uri) => uri != null && VersionSegment.IsMatch(uri.AbsolutePath);

    private static string? ExtractVersion(Uri uri)
    {
      if (uri == null) return null;
      var match = VersionSegment.Match(uri.AbsolutePath);
      return match.Success ? match.Groups["version"].Value : null;
    }

    private static Uri RewriteVersionSegment(Uri uri, string newVersion)
    {
      if (uri == null) throw new ArgumentNullException(nameof(uri));
      string newPath = VersionSegment.Replace(uri.AbsolutePath, $"/v{newVersion}/");
      var builder = new UriBuilder(uri) { Path = newPath };
      return builder.Uri;
    }
  }
}
