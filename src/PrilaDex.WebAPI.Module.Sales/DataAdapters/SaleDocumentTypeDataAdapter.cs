using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales.DataAdapters
{
	/// <summary>
	/// Data adapter dla Typy dokumentów
	/// </summary>
	public class SaleDocumentTypeDataAdapter : BaseReadOnlyDataAdapter<SaleDocumentTypeModel>
	{
		/// <param name="unityContainer">unity container</param>
		/// <param name="sqlHelper">sql helper</param>
		public SaleDocumentTypeDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper)
		{

		}

		/// <summary>
		/// Pobranie modelu z bazy danych
		/// </summary>
		/// <param name="code">Kod</param>
		public SaleDocumentTypeModel GetObject(string code)
		{
			// The procedure name comes from the model's class definition. For example, schema "s"
			// and table "T" give "s.essp_T_RetrieveByCode". "@Code" must match that procedure's
			// parameter name.
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar) { Value = code });
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveByCode";
			return base.GetObject(SPName, Parameters);
		}
	}
}
