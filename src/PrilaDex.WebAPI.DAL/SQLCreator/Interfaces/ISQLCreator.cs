using PrilaDex.WebAPI.DAL.Interfaces;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Dodatkowy krok instalacji wersji bazy danych modułu wykonywany po skryptach tej wersji.
    /// </summary>
    public interface ISQLCreator
    {
        /// <summary>Wersja bazy danych modułu, w której krok jest wykonywany.</summary>
        int Version { get; }

        void Create(ISQLHelper sqlHelper);
    }
}
