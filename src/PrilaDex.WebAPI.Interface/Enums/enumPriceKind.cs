namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Rodzaj ceny (netto/brutto).
    /// </summary>
    public enum enumPriceKind
    {
        /// <summary>Cena netto</summary>
        Netto = 0,
        /// <summary>Cena brutto</summary>
        GROSS_PRICE = 1,
    }
}
