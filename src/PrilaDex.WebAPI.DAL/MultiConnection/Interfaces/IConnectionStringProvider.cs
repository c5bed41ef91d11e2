namespace PrilaDex.WebAPI.DAL.MultiConnection.Interfaces
{
    /// <summary>
    /// Dostawca connection stringów do baz danych modułów (HMF, FKF) na podstawie ustawień WebAPI.config.
    /// </summary>
    public interface IConnectionStringProvider
    {
        /// <summary>
        /// Zwraca connection string do bazy danych modułu o podanym kodzie.
        /// </summary>
        /// <param name="moduleCode">Kod modułu (np. HMF, FKF).</param>
        string GetConnectionString(string moduleCode);
    }
}
