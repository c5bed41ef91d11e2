using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Typ dokumentu programu Handel.
    /// </summary>
    [ClassDefinition(TableName = "WS_DocumentTypes")]
    public class DocumentTypeModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int Character { get; set; }
        /// <summary>Data rejestracji VAT domyślnie: 1 - data sprzedaży, 0 - data wystawienia.</summary>
        public int DefaultDateRegister { get; set; }
        public bool IsThirdPartyContractorEnabled { get; set; }
    }
}
