/*
 * Reads the numbering series of one document type through a stored procedure whose name is built
 * from the schema and table in ClassDefinition.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.DataAdapters
{
    /// <summary>
    /// Serie numeracji typów dokumentów.
    /// </summary>
    public class DocumentSeriesDataAdapter : BaseReadOnlyDataAdapter<DocumentSeriesModel>
    {
        public DocumentSeriesDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        public List<DocumentSeriesModel> GetListByDocumentTypeOid(int documentTypeOid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@DocumentTypeOid", SqlDbType.Int) { Value = documentTypeOid });
            // For schema dbo and table T, the call is dbo.essp_T_RetrieveByDocumentTypeOid, with
            // @DocumentTypeOid passed as an int.
            return GetList<DocumentSeriesModel>(ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveByDocumentTypeOid", parameters);
        }
    }
}
