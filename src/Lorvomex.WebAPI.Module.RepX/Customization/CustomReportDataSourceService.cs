/*
 * Prepares a report's SQL data sources to run against this server's database. Prepare first wraps
 * a plain SqlDataSource set as the report's DataSource in a LorvomexSqlDataSource. It then does
 * three things for each SQL data source DataSourceManager finds: it takes connection parameters
 * from the storage service by connection name, applies the configured command timeout and rebuilds
 * the result schema. CreateDefaultDataSouce returns a new LorvomexSqlDataSource over the stored
 * LorvomexSqlDataConnection. The storage service is Lazy, resolved on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
	public class CustomReportDataSourceService : ICustomReportDataSourceService
	{
		private readonly Lazy<IConnectionStorageService> connectionStorageService;

		public CustomReportDataSourceService(Lazy<IConnectionStorageService> connectionStorageService)
		{
			this.connectionStorageService = connectionStorageService;
		}

		public void Prepare(CustomReport report)
		{
			object dataSource = report.DataSource;
			// Only the report's own DataSource is converted here; a source that is already a
			// LorvomexSqlDataSource is left as is.
			if (dataSource is SqlDataSource sqlDataSource && !(sqlDataSource is LorvomexSqlDataSource))
			{
				LorvomexSqlDataSource newDataSource = new LorvomexSqlDataSource(sqlDataSource);
				DataSourceManager.ReplaceDataSource(report, sqlDataSource, newDataSource, false);
			}
			IEnumerable<object> dataSources = DataSourceManager.GetDataSources(report, true);
			if (dataSources == null)
			{
				return;
			}
			using IEnumerator<SqlDataSource> enumerator = dataSources.Where((object x) => x is SqlDataSource).Select((object x) => x as SqlDataSource).GetEnumerator();
			while (enumerator.MoveNext())
			{
				SqlDataSource dataSource2 = enumerator.Current;
				// A data source whose connection name has no stored match keeps its current
				// parameters.
				var connectionParameters = connectionStorageService.Value.GetConnections().FirstOrDefault((SqlDataConnection x) => x.Name == dataSource2.Connection.Name)?.ConnectionParameters;
				if (connectionParameters != null)
				{
					dataSource2.ConnectionParameters = connectionParameters;
				}
				// The timeout is overridden only when one is configured.
				if (WellKnown.DbCommandTimeout.HasValue)
				{
					dataSource2.ConnectionOptions.DbCommandTimeout = WellKnown.DbCommandTimeout;
				}
				// Rebuilt after the parameters change so the schema reflects the database now in
				// use.
				dataSource2.RebuildResultSchema();
			}
		}

		public object CreateDefaultDataSouce()
		{
			// If no LorvomexSqlDataConnection is stored, the SqlDataSource is built with null
			// parameters.
			return new LorvomexSqlDataSource(new SqlDataSource(connectionStorageService.Value.GetConnections().FirstOrDefault((SqlDataConnection x) => x is LorvomexSqlDataConnection)?.ConnectionParameters));
		}
	}
}
