namespace PrilaDex.WebAPI.Module.Common.Repositories.Interfaces
{
    /// <summary>
    /// Parametr pracy programu Handel: sposób naliczania rabatów i cenników.
    /// </summary>
    public enum enumDiscountWorkParameter
    {
        /// <summary>Jak sklep internetowy: sortuj rabaty.</summary>
        Jak_Sklep_Internetowy_Sortuj_Rabaty = 0,
        /// <summary>Sortuj cenniki i rabaty, wybierz najlepszy.</summary>
        Sortuj_Cenniki_Rabaty_i_Wybierz_Najlepszy = 1
    }
}
