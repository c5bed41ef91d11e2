/*
 * Builds connection containers for the running module's database. The HMF section's Run setting,
 * true when absent, picks HMF, otherwise FKF, and that code selects the connection string
 * settings.
 */
using System.Data.SqlClient;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;

namespace PrilaDex.WebAPI.DAL.MultiConnection
{
    /// <summary>
    /// Tworzy połączenia z bazą danych uruchomionego modułu (HMF gdy HMF/Run, inaczej FKF) i z bazą master.
    /// </summary>
    public class ConnectionDependencyFactory
    {
        public const string MASTER = "master";

        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly ISettingsProvider settingsProvider;

        public ConnectionDependencyFactory(IConnectionStringProvider connectionStringProvider, ISettingsProvider settingsProvider)
        {
            this.connectionStringProvider = connectionStringProvider;
            this.settingsProvider = settingsProvider;
        }

        /// <summary>Kod modułu, którego baza danych jest używana: HMF lub FKF.</summary>
        public string ModuleCode => settingsProvider.GetBool("HMF", "Run", true) ? "HMF" : "FKF";

        public IConnectionContainer CreateConnectionContainer()
        {
            // Each call returns a new container that is not yet open; it opens on first Connection
            // access.
            return new ConnectionContainer(connectionStringProvider.GetConnectionString(ModuleCode));
        }

        public IConnectionContainer CreateMasterConnectionContainer()
        {
            // The master container reuses the module's connection string, so server and
            // credentials stay the same and only the initial catalog becomes master.
            var builder = new SqlConnectionStringBuilder(connectionStringProvider.GetConnectionString(ModuleCode))
            {
                InitialCatalog = MASTER
            };
            return new ConnectionContainer(builder.ConnectionString);
        }
    }
}
