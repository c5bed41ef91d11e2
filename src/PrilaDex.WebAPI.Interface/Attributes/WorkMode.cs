namespace PrilaDex.WebAPI.Interface.Attributes
{
    /// <summary>
    /// Tryb pracy modułu (ustawienie WorkMode)
    /// </summary>
    public enum WorkMode
    {
        /// <summary>Fakturowanie</summary>
        Invoice = 1,
        /// <summary>WMS</summary>
        WMS = 2
    }
}
