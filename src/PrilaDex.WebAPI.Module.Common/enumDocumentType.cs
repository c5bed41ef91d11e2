using Lorvomex.WebApi.Domain.Enums;

namespace PrilaDex.WebAPI.Module.Common
{
    /// <summary>
    /// Typy dokumentów w HM.DocumentsExternalMetadata (liczbowo, jak parametr repozytorium metadanych zewnętrznych)
    /// </summary>
    public static class enumDocumentType
    {
        /// <summary>Dokument sprzedaży (także korekta sprzedaży)</summary>
        public const int Sale = (int)DocumentType.SaleDocument;
    }
}
