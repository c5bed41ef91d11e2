/*
 * Reads report definitions through stored procedures in two ways: all definitions as a list, or
 * one definition by its id. The base adapter's GetList and GetObject map the result rows to
 * ReportDefinitionModel.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using Lorvomex.WebAPI.Module.RepX.Models;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
	public class ReportDefinitionRepository : BaseReadOnlyDataAdapter, IReportDefinitionRepository
	{
		public ReportDefinitionRepository(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

		public List<ReportDefinitionModel> RetrieveAll()
		{
			// This procedure takes no parameters and returns every definition it selects.
			return GetList<ReportDefinitionModel>($"dbo.essp_WS_RepX_RetrieveDefinitions");
		}

		public ReportDefinitionModel Retrieve(int id)
		{
			var sqlParameters = new List<SqlParameter>();
			sqlParameters.Add(new SqlParameter($"Id", SqlDbType.Int) { Value = id });

			return GetObject<ReportDefinitionModel>($"dbo.essp_WS_RepX_RetrieveDefinitionById", sqlParameters);
		}
	}
}
