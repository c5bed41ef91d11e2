namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary
{
    /// <summary>
    /// Słownik typów bazowych dla dokumentów (typ STDOKBASETYPE)
    /// </summary>
    public enum DocumentBaseTypeEnum : short
    {
        /// <summary>
        /// Sprzedaż
        /// </summary>
        Sale = 0,
        /// <summary>
        /// Zakup
        /// </summary>
        Purchase = 1,
        /// <summary>
        /// Magazyn
        /// </summary>
        Store = 2,
        /// <summary>
        /// Płatność
        /// </summary>
        Payment = 3,
        /// <summary>
        /// Zamówienie importowe
        /// </summary>
        ForeignOrder = 4,
        /// <summary>
        /// Zamówienie krajowe
        /// </summary>
        OwnOrder = 5,
        /// <summary>
        /// Listy przewozowe
        /// </summary>
        Waybills = 7,
        /// <summary>
        /// Oferta
        /// </summary>
        Offer = 8
    }
}
