using System;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Repositories
{
    /// <summary>
    /// Tabela danych licencyjnych w bazie firmy (lub bazie licencji wielofirmowej): [Key] - [Value].
    /// Klucz "Licence" przechowuje XML licencji, "TargetInfo" - identyfikator instalacji, pozostałe - konfigurację.
    /// </summary>
    internal static class LicencingTable
    {
        public const string Name = "[dbo].[WebAPI_Licencing]";
        public const string LicenceKey = "Licence";
        public const string TargetInfoKey = "TargetInfo";

        public const string SelectValue = "SELECT TOP 1 [Value] FROM " + Name + " WHERE [Key] = @Key";
        public const string SelectAll = "SELECT [Key], [Value] FROM " + Name + " WHERE [Key] NOT IN ('" + LicenceKey + "', '" + TargetInfoKey + "')";
        public const string SaveValue = "MERGE " + Name + " AS t USING (SELECT @Key AS [Key]) AS s ON t.[Key] = s.[Key] " +
                                        "WHEN MATCHED THEN UPDATE SET [Value] = @Value WHEN NOT MATCHED THEN INSERT ([Key], [Value]) VALUES (@Key, @Value);";

        public static string ReadValue(string connectionString, string key)
        {
            using var connection = new SqlConnection(connectionString);
            using var command = new SqlCommand(SelectValue, connection);
            command.Parameters.AddWithValue("@Key", key);
            connection.Open();
            var value = command.ExecuteScalar();
            return value == null || value == DBNull.Value ? null : (string)value;
        }

        public static async Task<string> ReadValueAsync(string connectionString, string key)
        {
            using var connection = new SqlConnection(connectionString);
            using var command = new SqlCommand(SelectValue, connection);
            command.Parameters.AddWithValue("@Key", key);
            await connection.OpenAsync().ConfigureAwait(false);
            var value = await command.ExecuteScalarAsync().ConfigureAwait(false);
            return value == null || value == DBNull.Value ? null : (string)value;
        }

        public static void WriteValue(string connectionString, string key, string value)
        {
            using var connection = new SqlConnection(connectionString);
            using var command = new SqlCommand(SaveValue, connection);
            command.Parameters.AddWithValue("@Key", key);
            command.Parameters.AddWithValue("@Value", (object)value ?? DBNull.Value);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }
}
