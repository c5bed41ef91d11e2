namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Operacje na bazach danych serwera wykonywane przez połączenie z bazą master.
    /// </summary>
    public interface IDBCreator
    {
        bool DatabaseExists(string databaseName);

        void CreateDatabase(string databaseName);
    }
}
