/*
 * Resolves the database connection string for either the HMF or the FKF module and checks it by
 * opening a connection. It returns an empty string when no provider is registered or when the
 * check fails.
 */
using System;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.Core.Extensions
{
    /// <summary>
    /// Rozszerzenie dla <see cref="IUnityContainer"/> zwracające connection string do bazy danych modułu fakturowania.
    /// </summary>
    public static class GetConnectionStringExtension
    {
            /// <summary>
            /// Metoda zwracająca connection string bazy danych modułu fakturowania.
            /// </summary>
            /// <param name="container"><see cref="IUnityContainer"/></param>
            public static string ResolveConnectionString(this IUnityContainer container)
            {
                if (!container.IsRegistered<IConnectionStringProvider>())
                {
                    return string.Empty;
                }

                var connectionProvider = container.Resolve<IConnectionStringProvider>();
                // This resolve happens outside the try block, so a failure here reaches the caller
                // instead of producing an empty string.
                var settingsProvider = container.Resolve<ISettingsProvider>();

                try
                {
                // The HMF/Run setting picks the module: true selects HMF, and anything else
                // selects FKF.
                var connString = settingsProvider.GetBool("HMF", "Run") ? connectionProvider.GetConnectionString("HMF") : connectionProvider.GetConnectionString("FKF");

                    using (var connection = new SqlConnection(connString))
                    {
                        // Opening the connection is only a reachability check; the connection is
                        // disposed and the string is returned.
                        connection.Open();
                        return connString;
                    }
                }
                catch (Exception e)
                {
                    // Logging is optional, so with no ILogger registered the error is swallowed
                    // silently.
                    var logger = container.IsRegistered<ILogger>() ? container.Resolve<ILogger>() : null;
                    logger?.LogError(e, "Error while resolving connection string: {0}", e.Message);

                    return string.Empty;
                }
            }
        }
}
