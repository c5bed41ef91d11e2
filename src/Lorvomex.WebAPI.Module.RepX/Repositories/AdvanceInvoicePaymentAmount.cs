namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    /// <summary>
    /// Określa, skąd i jak program powinien pobierać kwotę wpłaty do rozliczenia.
    /// [DX_TPLATKWOTAROZLICZENIE]
    /// </summary>
    public enum AdvanceInvoicePaymentAmount
    {
        /// <summary>
        /// Kwota pozostała do rozliczenia przypisana do daty wpłaty [1]
        /// </summary>
        UnsettledAmount = 1,

        /// <summary>
        /// Kwota deklarowana w momencie przyjęcia zaliczki [4]
        /// </summary>
        DeclaredAmount = 4,

        /// <summary>
        /// Suma wartości wybranych pozycji na zamówieniu [8]
        /// </summary>
        SumOfSelectedPositions = 8
    }
}
