/*
 * Builds a SQL Server connection string for a named database on a named server, using the
 * databases configured in the Lorvomex.Common plugin. GetConnectionString finds the matching
 * configured database and asks the plugin for its parameter list, passing EncryptString as a
 * delegate. It then copies the server, catalog and credentials from that list into a
 * SqlConnectionStringBuilder. GetStringValueFromDatabaseParameters reads one parameter by name,
 * and EncryptString validates its input before running it through the library's symmetric
 * encryption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Lorvomex.Common.Application;
using Lorvomex.Common.DAL;
using Lorvomex.Common.Defs;
using System.Data.SqlClient;

namespace PrilaDex.WebAPI.Core.Lorvomex.Common
{
    /// <summary>
    /// Reader for configuration from Lorvomex.Common infrastructure.
    /// </summary>
    class ExternalConfigurationReader
    {
        /// <summary>
        /// Gets SQL connection string from Lorvomex.Common based on Database name and server name.
        /// </summary>
        /// <param name="serverName">Name of the SQL server in which the database is hosted</param>
        /// <param name="databaseName">Database name</param>
        /// <returns>SQL connection string, or an empty string when no database parameters are found</returns>
        /// <exception cref="InvalidOperationException">Thrown when Lorvomex.Common's configuration cannot be read.</exception>
        public string GetConnectionString(string serverName, string databaseName)
        {
            IList<IConfiguredDatabaseInfo> databases;
            // The configured databases come back through the out parameter; a null list is treated
            // as an unreadable configuration and throws below.
            FDALPlugin.GetMainPluginConfiguredDatabasesInfos(out databases);

            if (databases == null)
            {
                throw new InvalidOperationException("Błąd odczytu konfiguracji środowiska Lorvomex Common.");
            }

            // Both names are compared case-insensitively, so "DB1" on "srv" matches a configured
            // "db1" on "SRV"; if several entries qualify, the first one wins, and no match throws.
            var selectedDatabaseInfo = databases.FirstOrDefault(x => string.Equals(x.DatabaseName, databaseName, StringComparison.OrdinalIgnoreCase) && string.Equals(x.ServerName, serverName, StringComparison.OrdinalIgnoreCase));
            if (selectedDatabaseInfo == null)
                throw new InvalidOperationException($"Nie znaleziono konfiguracji dla bazy danych o nazwie '{databaseName}' na serwerze '{serverName}'.");

            FDALPluginForteAppsDRUT.GetMainPluginParameters(selectedDatabaseInfo, out DALPluginParameterHolderList databaseParameters, EncryptString);

            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
            if (databaseParameters != null)
            {
                connectionStringBuilder.DataSource = GetStringValueFromDatabaseParameters(databaseParameters, "SQLServer");
                connectionStringBuilder.InitialCatalog = GetStringValueFromDatabaseParameters(databaseParameters, "Database");
                // Integrated security is used only when the value is a boxed bool true; a missing
                // parameter, false, or any other type such as the string "true" falls back to user
                // name and password.
                var integrated = databaseParameters.FirstOrDefault(x => x.ParameterAttribute.Name == "Integrated")?.Value;
                if (integrated is bool isIntegrated && isIntegrated)
                {
                    connectionStringBuilder.IntegratedSecurity = isIntegrated;
                }
                else
                {
                    connectionStringBuilder.UserID = GetStringValueFromDatabaseParameters(databaseParameters, "UserName");
                    connectionStringBuilder.Password = GetStringValueFromDatabaseParameters(databaseParameters, "Password");
                }
                // MARS and encryption are set on every connection string built here, whichever
                // authentication branch ran.
                connectionStringBuilder.MultipleActiveResultSets = true;
                connectionStringBuilder.Encrypt = true;
                return connectionStringBuilder.ConnectionString;
            }
            return string.Empty;
        }

        private string GetStringValueFromDatabaseParameters(DALPluginParameterHolderList databaseParameters, string key)
        {
            DALPluginParameterHolder parameterHolder = databaseParameters.FirstOrDefault(x => x.ParameterAttribute.Name == key);

            // Returns null when no parameter has that name or its value is null; otherwise returns
            // the value's ToString().
            return parameterHolder?.Value?.ToString();
        }

        private IResult EncryptString(string toCode, out string coded)
        {
            CResult validationResult = SCTParamsValidator.Validate(nameof(EncryptString), new CParamValidator(nameof(toCode), toCode, !string.IsNullOrEmpty(toCode)));

            // coded starts as the plain input so the out value is assigned even when validation
            // fails; on success the library encrypts it in place through ref.
            coded = toCode;

            if (!validationResult.Success)
            {
                return validationResult;
            }
            try
            {
                validationResult.Check(global::Lorvomex.Common.Defs.FCrypt.Symmetric.EncryptString(ref coded));
            }
            catch (Exception ex)
            {
                // Exceptions from encryption are added to the returned result instead of
                // propagating to the plugin.
                validationResult.Add(ex);
            }

            return validationResult;
        }

    }


}
