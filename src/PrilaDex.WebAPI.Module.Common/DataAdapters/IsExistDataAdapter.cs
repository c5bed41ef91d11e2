/*
 * Checks whether objects exist by calling stored procedures in the dbo schema that return an int.
 * The int-returning methods pass that value straight through, IsUnitOfMeasurementExist turns it
 * into a bool, and GetContractorCode reads a string instead. All existence checks go through
 * isExist, which builds the procedure name and a single typed parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.DataAdapters
{
    /// <summary>
    /// Sprawdzanie istnienia obiektów programu Handel. Metody Is*Exist zwracają Oid obiektu (&gt; 0) albo wartość &lt;= 0, gdy obiekt nie istnieje.
    /// </summary>
    public partial class IsExistDataAdapter : BaseReadOnlyDataAdapter
    {
        /// <summary>
        /// Schema is fixed to dbo for every procedure in both partial files.
        /// </summary>
        private const string Schema = "dbo";

        public IsExistDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        /// <summary>
        /// Product and contractor checks come in Oid and code overloads, each mapped to its own
        /// procedure.
        /// </summary>
        public int IsProductExist(int productOid) => isExist("WS_Products_IsExistByOid", "@ProductOid", SqlDbType.Int, productOid);

        public int IsProductExist(string productCode) => isExist("WS_Products_IsExistByCode", "@ProductCode", SqlDbType.NVarChar, productCode);

        public int IsProductKindExist(int productKindOid) => isExist("WS_ProductKinds_IsExistByOid", "@ProductKindOid", SqlDbType.Int, productKindOid);

        public int IsContractorExist(int contractorOid) => isExist("WS_Contractors_IsExistByOid", "@ContractorOid", SqlDbType.Int, contractorOid);

        public int IsContractorExist(string contractorCode) => isExist("WS_Contractors_IsExistByCode", "@ContractorCode", SqlDbType.NVarChar, contractorCode);

        public int IsContractorKindExist(int contractorKindOid) => isExist("WS_ContractorKinds_IsExistByOid", "@ContractorKindOid", SqlDbType.Int, contractorKindOid);

        public int IsDepartmentExist(int departmentOid) => isExist("WS_Departments_IsExistByOid", "@DepartmentOid", SqlDbType.Int, departmentOid);

        /// <summary>
        /// True only for a result above 0; 0 and negative results both mean false.
        /// </summary>
        public bool IsUnitOfMeasurementExist(Guid unitGuid) => isExist("WS_UnitsOfMeasurement_IsExistByGuid", "@UnitGuid", SqlDbType.UniqueIdentifier, unitGuid) > 0;

        public string GetContractorCode(int contractorOid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ContractorOid", SqlDbType.Int) { Value = contractorOid });
            return SQLHelper.ExecuteSPString(Schema + ".essp_WS_Contractors_RetrieveCode", parameters);
        }

        /// <summary>
        /// Prefixes the name, so WS_Products_IsExistByOid becomes
        /// dbo.essp_WS_Products_IsExistByOid. A null value is sent as DBNull, because a
        /// SqlParameter with a null Value is treated as not supplied.
        /// </summary>
        private int isExist(string procedure, string parameterName, SqlDbType type, object value)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter(parameterName, type) { Value = value ?? DBNull.Value });
            return SQLHelper.ExecuteSPInt(Schema + ".essp_" + procedure, parameters);
        }
    }
}
