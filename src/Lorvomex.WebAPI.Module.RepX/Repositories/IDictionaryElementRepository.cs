using Lorvomex.WebAPI.Module.RepX.Abstractions;
using System.Collections.Generic;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    /// <summary>
    /// Lookup is by dictionary code string, not by the numeric DictionaryId.
    /// </summary>
    public interface IDictionaryElementRepository
    {
        /// <summary>
        /// Pobiera elementy słownika o podanym kodzie
        /// </summary>
        List<DictionaryElement> RetrieveDictionaryElements(string dictionaryCode);
    }
}
