// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.DAL.FDALPlugin (databases configured on this machine).
using System.Collections.Generic;
using Lorvomex.Common.Defs;

namespace Lorvomex.Common.DAL
{
    public static class FDALPlugin
    {
        /// <summary>Bazy skonfigurowane w środowisku Lorvomex Common; bez zainstalowanej platformy lista jest pusta.</summary>
        public static List<IConfiguredDatabaseInfo> ConfiguredDatabases { get; } = new List<IConfiguredDatabaseInfo>();

        public static IResult GetMainPluginConfiguredDatabasesInfos(out IList<IConfiguredDatabaseInfo> databases)
        {
            databases = new List<IConfiguredDatabaseInfo>(ConfiguredDatabases);
            return CResult.Ok();
        }
    }
}
