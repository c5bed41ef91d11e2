namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Źródło czynnika cenotwórczego (kolumna type procedury HM.api_GetPriceFactores).
    /// </summary>
    public enum enumPriceType
    {
        /// <summary>Cennik</summary>
        PriceList = 0,
        /// <summary>Rabat indywidualny</summary>
        IndividualDiscount = 1,
        /// <summary>Rabat ilościowy</summary>
        QuantitativeDiscount = 2,
        /// <summary>Rabat z cennika hurtowego</summary>
        PriceListWholesale = 3,
    }
}
