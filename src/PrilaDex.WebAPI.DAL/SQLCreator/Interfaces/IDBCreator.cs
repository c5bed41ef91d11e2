namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Operacje na bazach danych serwera wykonywane przez połączenie z bazą master (serwer tylko rejestruje typ).
    /// </summary>
    public interface IDBCreator
    {
    }
}
