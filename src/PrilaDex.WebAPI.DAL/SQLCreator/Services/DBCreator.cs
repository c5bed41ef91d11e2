using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>
    /// Operacje na bazach danych przez połączenie z bazą master (rejestracja ISQLHelper "MASTER"); serwer tylko rejestruje typ, nic go nie wywołuje.
    /// </summary>
    public class DBCreator : IDBCreator
    {
    }
}
