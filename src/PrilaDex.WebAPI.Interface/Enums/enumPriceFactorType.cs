namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Rodzaj czynnika cenotwórczego: cena (wartość) lub rabat procentowy.
    /// </summary>
    public enum enumPriceFactorType
    {
        /// <summary>Wartość (cena)</summary>
        Value = 0,
        /// <summary>Cena</summary>
        Price = Value,
        /// <summary>Rabat procentowy</summary>
        Discount = 1,
        /// <summary>Procent</summary>
        Percent = Discount,
    }
}
