// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Defs.SCTUtility.
using System;

namespace Lorvomex.Common.Defs
{
    public static class SCTUtility
    {
        public static Version GetCoreVersion() => typeof(SCTUtility).Assembly.GetName().Version;
    }
}
