// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.DAL.FDALPluginForteAppsDRUT (parameters of a configured database).
using Lorvomex.Common.Defs;

namespace Lorvomex.Common.DAL
{
    public static class FDALPluginForteAppsDRUT
    {
        public static IResult GetMainPluginParameters(IConfiguredDatabaseInfo databaseInfo, out DALPluginParameterHolderList parameters, EncryptDelegate encrypt)
        {
            parameters = null;
            if (databaseInfo == null)
                return CResult.Error("Nie podano bazy danych.");

            parameters = new DALPluginParameterHolderList
            {
                new DALPluginParameterHolder { Value = databaseInfo.ServerName, ParameterAttribute = new ParameterAttribute("SQLServer") },
                new DALPluginParameterHolder { Value = databaseInfo.DatabaseName, ParameterAttribute = new ParameterAttribute("Database") },
                new DALPluginParameterHolder { Value = true, ParameterAttribute = new ParameterAttribute("Integrated") },
            };
            return CResult.Ok();
        }
    }
}
