/*
 * Two connection-string providers for the licensing library. One targets an external multi-company
 * licence database named in configuration, checks it by opening a connection, then caches it. The
 * other delegates to the WebAPI connection provider for the HMF or FKF module. Both leave the
 * administration string unset, the external one as null and the local one as empty.
 */
using System;
using System.Security;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Exceptions;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Lorvomex.Common;
using Lorvomex.Common.SecureStringExtensions;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.ApplicationLayer
{
    internal class ExternalConnectionStringProvider : IConnectionStringProvider
    {
        private readonly IExternalLicenceConfiguration _externalLicenceConfiguration;
        private readonly ExternalConfigurationReader _externalConfigurationReader;
        private readonly Microsoft.Extensions.Logging.ILogger _logger;
        /// <summary>
        /// Cache of the checked connection string; null or empty means it has not been built yet.
        /// </summary>
        private SecureString _connectionString;

        public ExternalConnectionStringProvider(IExternalLicenceConfiguration externalLicenceConfiguration,
            Microsoft.Extensions.Logging.ILogger loger)
        {
            _externalLicenceConfiguration = externalLicenceConfiguration;
            _externalConfigurationReader = new ExternalConfigurationReader();
            _logger = loger;
        }

        public string AdministrationConnectionString => null;

        /// <summary>
        /// Each read runs GetConnectionString, which returns the cached value after the first
        /// success.
        /// </summary>
        public string ConnectionString => GetConnectionString();

        public string GetConnectionString()
        {
            // Without an external licence configured, null is returned and no database is touched.
            if (!_externalLicenceConfiguration.IsInitialExternalLicence)
            {
                return null;
            }

            // A null cache makes this comparison false, so the string is built and checked.
            if (_connectionString?.Length > 0)
            {
                return _connectionString.SecureStringToString();
            }

            try
            {
                var serverName = _externalLicenceConfiguration.ExternalLicenceServer;
                var databaseName = _externalLicenceConfiguration.ExternalLicenceDatabase;
                var externalConnectionString = _externalConfigurationReader.GetConnectionString(serverName, databaseName);

                try
                {
                    using var connection = new SqlConnection(externalConnectionString);
                    // Opening is only a reachability test. The string is cached only after it
                    // succeeds, so a failed check is retried on the next call.
                    connection.Open();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Wystąpił błąd podczas nawiązywania połączenia z bazą zawierającą licencję wielofirmową.");
                    throw new ExternalLicenceException("Wystąpił błąd podczas nawiązywania połączenia z bazą zawierającą licencję wielofirmową.",
                        "EXTERNAL_LICENCE_DATABASE_CONNECTION_ERROR", ex);
                }

                _connectionString = externalConnectionString.ToSecureString();

                return externalConnectionString;
            }
            catch (LicencingException ex)
            {
                // Licensing exceptions are logged and rethrown as they are; any other failure is
                // wrapped below with a configuration error code.
                _logger.LogError(ex, ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Wystąpił błąd podczas odczytywania konfiguracji licencji wielofirmowej.");
                throw new ExternalLicenceException(
                    "Wystąpił błąd podczas odczytywania konfiguracji licencji wielofirmowej.",
                    "EXTERNAL_LICENCE_CONFIGURATION_ERROR", ex);
            }
        }
    }

    /// <summary>
    /// Chooses HMF or FKF from the HMF_Run flag. Unlike the external provider, it neither tests the
    /// connection nor caches the result.
    /// </summary>
    internal class LocalConnectionStringProvider : IConnectionStringProvider
    {
        private DAL.MultiConnection.Interfaces.IConnectionStringProvider _webapiConnectionStringProvider;
        private readonly ICommonSettingsProvider _commonSettingsProvider;

        public LocalConnectionStringProvider(DAL.MultiConnection.Interfaces.IConnectionStringProvider webapiConnectionStringProvider, ICommonSettingsProvider commonSettingsProvider)
        {
            _webapiConnectionStringProvider = webapiConnectionStringProvider;
            _commonSettingsProvider = commonSettingsProvider;
        }

        public string AdministrationConnectionString => string.Empty;

        /// <summary>
        /// The module code is re-evaluated on every read, so a changed flag applies to the next
        /// call.
        /// </summary>
        public string ConnectionString => _webapiConnectionStringProvider.GetConnectionString(GetModuleCode());

        private string GetModuleCode()
        {
            var moduleCode = _commonSettingsProvider.HMF_Run ? "HMF" : "FKF";
            return moduleCode;
        }
    }
}
