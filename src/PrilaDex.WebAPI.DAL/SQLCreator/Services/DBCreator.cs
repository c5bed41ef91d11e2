using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>
    /// Sprawdza istnienie i tworzy bazy danych przez połączenie z bazą master (rejestracja ISQLHelper "MASTER").
    /// </summary>
    public class DBCreator : IDBCreator
    {
        private readonly ISQLHelper sqlHelper;

        public DBCreator([Dependency("MASTER")] ISQLHelper sqlHelper)
        {
            this.sqlHelper = sqlHelper;
        }

        public bool DatabaseExists(string databaseName)
        {
            using (var dataSet = sqlHelper.GetDataSetCommand($"SELECT DB_ID(N'{databaseName.Replace("'", "''")}') AS [Id];", "A"))
            {
                return dataSet?.Tables["A"]?.Rows.Count > 0 && dataSet.Tables["A"].Rows[0]["Id"] != System.DBNull.Value;
            }
        }

        public void CreateDatabase(string databaseName)
        {
            if (!DatabaseExists(databaseName))
            {
                sqlHelper.ExecuteCommand($"CREATE DATABASE {ProcedureCreator.QuoteName(databaseName)};");
            }
        }
    }
}
