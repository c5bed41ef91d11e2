namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Rodzaj rejestru płatności
    /// </summary>
    public enum enumPaymentRegistryType
    {
        /// <summary>Kasa</summary>
        Cash = 0,
        /// <summary>Rachunek bankowy</summary>
        Bank = 1
    }
}
