/*
 * Exposes one read-only SQL connection to the DevExpress data-access wizard, built from the "HMF"
 * connection string supplied by the injected provider. The constructor parses that string, turns
 * it into MsSqlConnectionParameters and registers the result under a fixed display name. Contains
 * and GetConnections only read that dictionary. CanSaveConnection reports false, and
 * SaveConnection has an empty body, so the stored set never changes after construction.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
	internal class ConnectionStorageService : IConnectionStorageService
	{
		private const string LORVOMEX_CONNECTION_NAME = "Baza danych Lorvomex";

		/// <summary>
		/// Keyed by connection name; only the constructor adds to it, so it holds exactly one
		/// entry.
		/// </summary>
		private Dictionary<string, SqlDataConnection> connections = new Dictionary<string, SqlDataConnection>();

		public bool CanSaveConnection => false;

		public ConnectionStorageService(IConnectionStringProvider connectionStringProvider)
		{
			var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionStringProvider.GetConnectionString("HMF"));
			// IntegratedSecurity set to true selects Windows authentication; otherwise SQL Server
			// authentication is used with the parsed user ID and password.
			var dataConnection = new LorvomexSqlDataConnection(LORVOMEX_CONNECTION_NAME, new MsSqlConnectionParameters(sqlConnectionStringBuilder.DataSource, sqlConnectionStringBuilder.InitialCatalog, sqlConnectionStringBuilder.UserID, sqlConnectionStringBuilder.Password, sqlConnectionStringBuilder.IntegratedSecurity ? MsSqlAuthorizationType.Windows : MsSqlAuthorizationType.SqlServer));
			connections.Add(LORVOMEX_CONNECTION_NAME, dataConnection);
		}

		public bool Contains(string connectionName)
		{
			return connections.ContainsKey(connectionName);
		}

		public IEnumerable<SqlDataConnection> GetConnections()
		{
			return connections.Values;
		}

		public void SaveConnection(string connectionName, IDataConnection connection, bool saveCredentials)
		{
		}
	}
}
