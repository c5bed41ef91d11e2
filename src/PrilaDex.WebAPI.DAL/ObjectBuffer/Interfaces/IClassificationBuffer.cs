using System.Collections.Generic;
using PrilaDex.WebAPI.ObjectBuffer.Objects;

namespace PrilaDex.WebAPI.ObjectBuffer.Interfaces
{
    /// <summary>
    /// Bufor klasyfikacji jednego źródła (rejestrowany pod nazwą przez UseClassificationBuffer), odświeżany co
    /// ClassificationBufferRefreshRateMinutes minut.
    /// </summary>
    public interface IClassificationBuffer
    {
        List<BufferedClassification> GetClassifications();

        /// <summary>Klasyfikacja o podanym kodzie (bez rozróżniania wielkości liter) lub null.</summary>
        BufferedClassification GetClassification(string code);

        /// <summary>Wymusza ponowne wczytanie przy następnym odczycie.</summary>
        void Refresh();
    }
}
