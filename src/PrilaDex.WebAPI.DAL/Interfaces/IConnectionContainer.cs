using System;
using System.Data.SqlClient;

namespace PrilaDex.WebAPI.DAL.Interfaces
{
    /// <summary>
    /// Połączenie z bazą danych współdzielone przez adaptery danych i <see cref="ISQLHelper"/> wraz z bieżącą transakcją.
    /// </summary>
    public interface IConnectionContainer : IDisposable
    {
        /// <summary>Otwarte połączenie z bazą danych.</summary>
        SqlConnection Connection { get; }

        /// <summary>Bieżąca transakcja, do której dołączane są polecenia (null gdy brak).</summary>
        SqlTransaction Transaction { get; set; }
    }
}
