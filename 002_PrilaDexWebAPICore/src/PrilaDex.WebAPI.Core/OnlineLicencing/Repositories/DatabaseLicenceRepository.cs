using System.Threading.Tasks;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Repositories
{
    /// <summary>
    /// XML licencji odczytywany z bazy danych wskazanej przez dostawcę połączenia kontenera (lokalnego lub zewnętrznego).
    /// </summary>
    public class DatabaseLicenceRepository : IExtendedDbLicenceRepository
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public DatabaseLicenceRepository(IConnectionStringProvider connectionStringProvider)
        {
            _connectionStringProvider = connectionStringProvider;
        }

        public string GetLicence() => LicencingTable.ReadValue(_connectionStringProvider.ConnectionString, LicencingTable.LicenceKey);

        public Task<string> GetLicenceAsync() => LicencingTable.ReadValueAsync(_connectionStringProvider.ConnectionString, LicencingTable.LicenceKey);
    }
}
