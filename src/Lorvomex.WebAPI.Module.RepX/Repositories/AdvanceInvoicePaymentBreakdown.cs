namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    /// <summary>
    /// Określa, czy i jak wpłatę należy rozliczyć z różnymi stawkami VAT.
    /// [DX_TPLATROZLICZENIESTAWKIVAT]
    /// </summary>
    public enum AdvanceInvoicePaymentBreakdown
    {
        /// <summary>
        /// Wpłata powinna zostać rozliczona z różnymi stawkami VAT na zestawieniu rejestru [1]
        /// </summary>
        BreakByVatRates = 1,

        /// <summary>
        /// W ramach edycji wpłaty należy utworzyć nowe pozycje i proporcjonalnie rozliczyć je z różnymi stawkami VAT
        /// jednego z przypisanych dokumentów [2]
        /// </summary>
        BreakProportionally = 2,

        /// <summary>
        /// Wpłata powinna zostać rozliczona z jedną z dostępnych stawek VAT [4]
        /// </summary>
        DontBreak = 4
    }
}
