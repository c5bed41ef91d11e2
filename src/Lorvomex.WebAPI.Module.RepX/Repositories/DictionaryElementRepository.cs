/*
 * Returns every element of one dictionary, chosen by its code, as a list. The base adapter's
 * GetList runs the stored procedure with the code as its only parameter and maps each returned row
 * to a DictionaryElement.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Abstractions;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
	public class DictionaryElementRepository : BaseReadOnlyDataAdapter, IDictionaryElementRepository
	{
		public DictionaryElementRepository(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

		public List<DictionaryElement> RetrieveDictionaryElements(string dictionaryCode)
		{
			var sqlParameters = new List<SqlParameter>();
			sqlParameters.Add(new SqlParameter($"@DictionaryCode", SqlDbType.NVarChar) { Value = dictionaryCode });

			return GetList<DictionaryElement>($"dbo.essp_WS_RepX_RetrieveDictionaryElements", sqlParameters);
		}
	}
}
