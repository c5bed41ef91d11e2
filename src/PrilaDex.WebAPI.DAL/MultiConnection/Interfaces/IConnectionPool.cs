using PrilaDex.WebAPI.DAL.Interfaces;

namespace PrilaDex.WebAPI.DAL.MultiConnection.Interfaces
{
    /// <summary>
    /// Pula połączeń z bazą danych uruchomionego modułu (jedno połączenie na wątek) i z bazą master serwera.
    /// </summary>
    public interface IConnectionPool
    {
        /// <summary>Połączenie bieżącego wątku z bazą danych modułu.</summary>
        IConnectionContainer GetConnection();

        /// <summary>Połączenie z bazą master serwera SQL modułu.</summary>
        IConnectionContainer GetMasterConnection();

        /// <summary>Zamyka wszystkie połączenia.</summary>
        void CloseAll();
    }
}
