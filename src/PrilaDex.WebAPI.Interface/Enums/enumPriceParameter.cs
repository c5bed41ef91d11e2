namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Parametr ceny sprzedaży: narzut lub marża.
    /// </summary>
    public enum enumPriceParameter
    {
        /// <summary>Narzut</summary>
        typNarzut = 0,
        /// <summary>Marża</summary>
        typMarża = 1,
    }
}
