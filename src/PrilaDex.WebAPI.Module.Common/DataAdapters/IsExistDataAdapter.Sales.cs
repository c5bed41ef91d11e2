/*
 * Adds a country lookup by code and a warehouse-code lookup by Oid to IsExistDataAdapter, using
 * its dbo schema and isExist helper.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PrilaDex.WebAPI.Module.Common.DataAdapters
{
    public partial class IsExistDataAdapter
    {
        /// <summary>Oid kraju o podanym symbolu (null/0, gdy nie istnieje).</summary>
        public int? IsCountryExist(string countryCode)
        {
            int oid = isExist("WS_Countries_IsExistByCode", "@CountryCode", SqlDbType.NVarChar, countryCode);
            // Maps any result of 0 or below to null, so 0 or -1 become null while 12 stays 12.
            return oid > 0 ? oid : (int?)null;
        }

        /// <summary>Kod magazynu o podanym Oid.</summary>
        public string GetWarehouseCode(int warehouseOid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@WarehouseOid", SqlDbType.Int) { Value = warehouseOid });
            return SQLHelper.ExecuteSPString(Schema + ".essp_WS_Warehouses_RetrieveCode", parameters);
        }
    }
}
