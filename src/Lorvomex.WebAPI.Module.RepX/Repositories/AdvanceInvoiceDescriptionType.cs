namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    /// <summary>
    /// Kategoria pozycji faktury zaliczkowej [DX_DDKTYPE]
    /// </summary>
    public enum AdvanceInvoiceDescriptionType
    {
        /// <summary>
        /// Nagłówek standardowy lub faktura z wydruku specjalnego przypisanego do zamówienia
        /// wg pozycji faktury zaliczkowej [1]
        /// </summary>
        ByOrderPositionNumber = 1,

        /// <summary>
        /// Nagłówek przypisany do danej stawki VAT [2]
        /// </summary>
        ByVatRate = 2,

        /// <summary>
        /// Tekst zdefiniowany przez użytkownika [4]
        /// </summary>
        UserDefinedText = 4
    }
}
