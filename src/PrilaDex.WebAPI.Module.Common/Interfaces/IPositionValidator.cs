using System.Collections.Generic;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces
{
    /// <summary>
    /// Sprawdza, czy towary pozycji dokumentu istnieją.
    /// </summary>
    public interface IPositionValidator
    {
        /// <summary>Kody (null: pozycja bez towaru, pomijana) towarów, których nie ma w programie, z indeksem pozycji.</summary>
        IEnumerable<PositionValidationError> Validate(IEnumerable<string> codes);
    }
}
