using System.Collections.Generic;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Czynności wykonywane na bazie danych przy starcie WebAPI.
    /// </summary>
    public interface IOnStartService
    {
        /// <summary>Weryfikuje, że użytkownicy aplikacji istnieją w programie i mogą pracować przez WebAPI.</summary>
        void CheckPermissions(IEnumerable<string> loginNames);
    }
}
