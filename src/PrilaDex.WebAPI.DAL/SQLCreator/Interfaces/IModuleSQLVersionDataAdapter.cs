using System;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Zainstalowane wersje bazy danych modułów.
    /// </summary>
    public interface IModuleSQLVersionDataAdapter
    {
        /// <summary>Zainstalowana wersja modułu (0 gdy moduł nie był instalowany).</summary>
        int GetVersion(Guid moduleGuid);

        /// <summary>Zapisuje zainstalowaną wersję modułu.</summary>
        void SetVersion(Guid moduleGuid, string moduleDescription, int version);
    }
}
