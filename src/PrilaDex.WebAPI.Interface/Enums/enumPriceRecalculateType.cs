namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Sposób przeliczania cen sprzedaży.
    /// </summary>
    public enum enumPriceRecalculateType
    {
        /// <summary>Ręcznie</summary>
        Manual = 0,
        /// <summary>Automatycznie</summary>
        Automatic = 1,
    }
}
