/*
 * Reads licensing configuration values by key from the licence table and decrypts each stored
 * value. Each read opens a new context and loads the whole configuration set, excluding the
 * licence and target-info rows.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvomex.WebApi.Infrastructure;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Providers;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Repositories
{
    /// <summary>
    /// Konfiguracja licencjonowania zapisana (zaszyfrowana) w [Common].[LicencingEntities] bazy licencji.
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

        /// <summary>
        /// Builds the full dictionary on every call. It returns default(T) when the key is missing,
        /// the value is null, or the value is not already a T, because the is-pattern does no
        /// conversion: asking for int when Decrypt yields a string gives 0.
        /// </summary>
        public T GetConfigurationValue<T>(string key) =>
            GetConfigurationDictionary() is Dictionary<string, object> configuration && configuration.TryGetValue(key, out var value) && value is T result
                ? result
                : default;

        /// <summary>
        /// Virtual, so a subclass can replace where the dictionary comes from.
        /// </summary>
        protected virtual Dictionary<string, object> GetConfigurationDictionary()
        {
            using var context = new OnlineLicenceDbContext(_connectionStringProvider.ConnectionString);
            // ToList loads the rows before Decrypt runs, so decryption happens in memory. Null
            // values stay null and are not decrypted.
            return context.Licence
                .Where(m => m.Key != DatabaseLicenceRepository.LicenceKey && m.Key != DatabaseLicenceRepository.TargetInfoKey)
                .ToList()
                .ToDictionary(m => m.Key, m => m.Value == null ? null : (object)_cryptographyService.Decrypt(m.Value));
        }
    }
}
