/*
 * Loads one report by its id through the hm.ReadReportAsXML procedure. Because the base adapter is
 * typed to ReportModel, GetObject needs no type argument and maps the result to that model.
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
	public class ReportRepository : BaseReadOnlyDataAdapter<ReportModel>, IReportRepository
	{
		public ReportRepository(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

		public ReportModel Retrieve(int id)
		{
			var sqlParameters = new List<SqlParameter>();
			sqlParameters.Add(new SqlParameter($"@id", SqlDbType.Int) { Value = id });

			return GetObject($"hm.ReadReportAsXML", sqlParameters);
		}
	}
}
