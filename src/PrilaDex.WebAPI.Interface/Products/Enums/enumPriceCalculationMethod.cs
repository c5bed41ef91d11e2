namespace PrilaDex.WebAPI.Interface.Products.Enums
{
    /// <summary>
    /// Metoda wyliczania cen.
    /// </summary>
    public enum enumPriceCalculationMethod
    {
        /// <summary>Jak w programie Handel</summary>
        Handel = 0,
        /// <summary>Algorytmiczna (bez priorytetu upustów)</summary>
        Algorithmic = 1,
    }
}
