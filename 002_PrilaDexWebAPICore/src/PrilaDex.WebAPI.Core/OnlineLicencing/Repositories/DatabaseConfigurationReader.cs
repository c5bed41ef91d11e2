using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Providers;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Repositories
{
    /// <summary>
    /// Konfiguracja licencjonowania zapisana (zaszyfrowana) w bazie danych licencji.
    /// </summary>
    public class DatabaseConfigurationReader : IDatabaseConfigurationReader
    {
        private readonly ICryptographyService _cryptographyService;
        private readonly IConnectionStringProvider _connectionStringProvider;

        public DatabaseConfigurationReader(ICryptographyService cryptographyService, IConnectionStringProvider connectionStringProvider)
        {
            _cryptographyService = cryptographyService;
            _connectionStringProvider = connectionStringProvider;
        }

        public T GetConfigurationValue<T>(string key) =>
            GetConfigurationDictionary() is Dictionary<string, object> configuration && configuration.TryGetValue(key, out var value) && value is T result
                ? result
                : default;

        protected virtual Dictionary<string, object> GetConfigurationDictionary()
        {
            var configuration = new Dictionary<string, object>();
            using var connection = new SqlConnection(_connectionStringProvider.ConnectionString);
            using var command = new SqlCommand(LicencingTable.SelectAll, connection);
            connection.Open();
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var value = reader.IsDBNull(1) ? null : reader.GetString(1);
                configuration[reader.GetString(0)] = value == null ? null : _cryptographyService.Decrypt(value);
            }
            return configuration;
        }
    }
}
