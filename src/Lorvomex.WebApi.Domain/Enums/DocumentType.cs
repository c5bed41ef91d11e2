namespace Lorvomex.WebApi.Domain.Enums
{
    /// <summary>
    /// Typ dokumentu w HM.DocumentsExternalMetadata (te same wartości co przy wystawianiu dokumentu w HM)
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Dokument sprzedaży (także korekta sprzedaży)
        /// </summary>
        SaleDocument = 16
    }
}
