using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Filtr listy dokumentów po kodach typów
    /// </summary>
    public class FilterDocumentType
    {
        public List<string> DocumentTypes { get; set; }
    }
}
