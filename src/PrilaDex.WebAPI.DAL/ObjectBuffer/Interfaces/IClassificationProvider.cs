using System.Collections.Generic;
using PrilaDex.WebAPI.ObjectBuffer.Objects;

namespace PrilaDex.WebAPI.ObjectBuffer.Interfaces
{
    /// <summary>
    /// Źródło klasyfikacji modułu (odczyt z bazy danych), z którego wypełniany jest bufor klasyfikacji.
    /// </summary>
    public interface IClassificationProvider
    {
        List<BufferedClassification> GetClassifications();
    }
}
