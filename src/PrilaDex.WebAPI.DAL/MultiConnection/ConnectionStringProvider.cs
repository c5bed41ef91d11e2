/*
 * Builds a SqlClient connection string from four settings in the section named by the module code.
 * Server and database are required. The login decides between Windows authentication and a SQL
 * login with a decrypted password. The application name is always PrilaDex WebAPI.
 */
using System;
using System.Data.SqlClient;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;

namespace PrilaDex.WebAPI.DAL.MultiConnection
{
    /// <summary>
    /// Connection string do bazy danych modułu (HMF, FKF) z ustawień modułu w WebAPI.config:
    /// serwer, baza, login i zaszyfrowane hasło użytkownika bazodanowego (bez loginu: uwierzytelnianie Windows).
    /// </summary>
    public class ConnectionStringProvider : IConnectionStringProvider
    {
        public const string SERVER = "Server";
        public const string DATABASE = "Database";
        public const string DATABASE_LOGIN = "DatabaseLogin";
        public const string DATABASE_PASSWORD = "DatabasePassword";
        public const string APPLICATION_NAME = "PrilaDex WebAPI";

        private readonly ISettingsProvider settingsProvider;
        private readonly IPasswordEncrypter passwordEncrypter;

        public ConnectionStringProvider(ISettingsProvider settingsProvider, IPasswordEncrypter passwordEncrypter)
        {
            this.settingsProvider = settingsProvider;
            this.passwordEncrypter = passwordEncrypter;
        }

        public string GetConnectionString(string moduleCode)
        {
            // Only the out values are used; the checks below decide what counts as missing.
            settingsProvider.TryGetString(moduleCode, SERVER, out var server);
            settingsProvider.TryGetString(moduleCode, DATABASE, out var database);
            settingsProvider.TryGetString(moduleCode, DATABASE_LOGIN, out var login);
            settingsProvider.TryGetString(moduleCode, DATABASE_PASSWORD, out var password);

            // Server and database have no fallback, so a blank value for either throws here,
            // before any connection is tried.
            if (string.IsNullOrWhiteSpace(server) || string.IsNullOrWhiteSpace(database))
            {
                throw new InvalidOperationException($"Brak ustawień serwera SQL lub bazy danych dla modułu {moduleCode} w pliku konfiguracyjnym.");
            }

            var builder = new SqlConnectionStringBuilder
            {
                DataSource = server,
                InitialCatalog = database,
                ApplicationName = APPLICATION_NAME,
            };

            // A blank login selects integrated security and ignores the password setting. A
            // section with only Server and Database set therefore connects as the process's
            // Windows account.
            if (string.IsNullOrWhiteSpace(login))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = login;
                // The password is decrypted only when one is stored. An empty setting gives an
                // empty password without calling the decrypter.
                builder.Password = string.IsNullOrEmpty(password) ? string.Empty : passwordEncrypter.Decrypt(password);
            }

            return builder.ConnectionString;
        }
    }
}
