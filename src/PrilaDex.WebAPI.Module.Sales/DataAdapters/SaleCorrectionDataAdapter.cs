using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales.DataAdapters
{
    /// <summary>
    /// Read-only adapter whose queries all run stored procedures named from the schema and table of
    /// its class definition.
    /// </summary>
    public class SaleCorrectionDataAdapter : BaseReadOnlyDataAdapter<SaleCorrectionModel>
    {
        /// <summary>
        /// Constructs the adapter from an Unity container and SQLHelper objects.
        /// </summary>
        /// <param name="unityContainer">UnityContainer.</param>
        /// <param name="sqlHelper">SQLHelper.</param>
        public SaleCorrectionDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper)
            : base(unityContainer, sqlHelper)
        {
        }

        /// <summary>
        /// Returns Sale Document Correction Position List filtered by documentOid.
        /// </summary>
        /// <param name="documentOid">Document Oid.</param>
        public List<SaleCorrectionPositionModel> GetPositionList(int documentOid)
        {
            var parameters = new List<SqlParameter>();

            parameters.Add(new SqlParameter("@DocumentOid", SqlDbType.Int) { Value = documentOid });
            // The procedure name is built from the class definition: a schema "dbo" and table "T"
            // give "dbo.essp_T_RetrievePositionsByDocumentOid", so renaming the table renames
            // every procedure this adapter calls.
            var sqlProcSchema = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePositionsByDocumentOid";

            return base.GetList<SaleCorrectionPositionModel>(sqlProcSchema, parameters);
        }

        /// <summary>
        /// Returns Sale Document Correction Sequence List filtered by documentOid.
        /// </summary>
        /// <param name="documentOid">Document Oid.</param>
        public List<SaleDocumentCorrectionModel> GetCorrectionSequence(int documentOid)
        {
            var parameters = new List<SqlParameter>();

            parameters.Add(new SqlParameter("@DocumentOid", SqlDbType.Int) { Value = documentOid });
            var sqlProcSchema = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveSequenceByDocumentOid";

            // Same document filter as GetPositionList, but the rows map to a different model.
            return base.GetList<SaleDocumentCorrectionModel>(sqlProcSchema, parameters);
        }

        /// <summary>
        /// Returns Sale Document Previous filtered by documentOid.
        /// </summary>
        /// <param name="documentOid">Document Oid.</param>
        public SaleDocumentPreviousModel GetPrevious(int documentOid)
        {
            var parameters = new List<SqlParameter>();

            // This procedure takes @Oid rather than @DocumentOid; the name must match the
            // procedure's parameter exactly.
            parameters.Add(new SqlParameter("@Oid", SqlDbType.Int) { Value = documentOid });
            var sqlProcSchema = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePreviousByOid";

            return base.GetObject<SaleDocumentPreviousModel>(sqlProcSchema, parameters);
        }

        /// <summary>
        /// Returns Sale Document Previous filtered by documentNumber.
        /// </summary>
        /// <param name="documentNumber">Document number.</param>
        public SaleDocumentPreviousModel GetPrevious(string documentNumber)
        {
            var parameters = new List<SqlParameter>();

            // No size is set, so the parameter length follows the length of the passed string.
            parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar) { Value = documentNumber });
            var sqlProcSchema = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePreviousByNumber";

            return base.GetObject<SaleDocumentPreviousModel>(sqlProcSchema, parameters);
        }
    }
}
