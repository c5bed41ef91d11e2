namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Zaokrąglanie cen.
    /// </summary>
    public enum enumPriceRounding
    {
        /// <summary>Bez zaokrąglania</summary>
        None = 0,
    }
}
