/*
 * Looks up document types by character or by code through stored procedures named from
 * ClassDefinition's schema and table, and resolves a list of codes one code at a time.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.DataAdapters
{
    /// <summary>
    /// Typy dokumentów programu Handel.
    /// </summary>
    public class DocumentTypeDataAdapter : BaseReadOnlyDataAdapter<DocumentTypeModel>
    {
        public DocumentTypeDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        public List<DocumentTypeModel> GetListByDocumentCharacter(int documentCharacter)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Character", SqlDbType.Int) { Value = documentCharacter });
            return GetList<DocumentTypeModel>(ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveByCharacter", parameters);
        }

        public List<DocumentTypeModel> GetListByCodeList(List<string> codes)
        {
            // A null list yields an empty result. Each code costs one procedure call, order and
            // duplicates are kept, and codes whose lookup returns null are dropped.
            return (codes ?? new List<string>()).Select(GetByCode).Where(x => x != null).ToList();
        }

        public DocumentTypeModel GetByCode(string code)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar) { Value = code });
            // For schema dbo and table T, this calls dbo.essp_T_RetrieveByCode with @Code as
            // NVarChar.
            return GetObject(ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveByCode", parameters);
        }
    }
}
