namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Rodzaj rezerwacji towaru na dokumencie (pole "rezerwacja" importu)
    /// </summary>
    public enum enumDocumentReservationType
    {
        /// <summary>Bez rezerwacji</summary>
        None = 0,
        /// <summary>Rezerwacja ilościowa</summary>
        Quantity = 1,
        /// <summary>Rezerwacja dostaw wskazanych w pozycjach (dyspozycja magazynowa)</summary>
        WarehouseDispositionPosition = 2
    }
}
