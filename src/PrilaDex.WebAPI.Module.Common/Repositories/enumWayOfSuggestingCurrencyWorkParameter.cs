namespace PrilaDex.WebAPI.Module.Common.Repositories
{
    /// <summary>
    /// Parametr pracy programu Handel: sposób podpowiadania kursu waluty na dokumencie.
    /// </summary>
    public enum enumWayOfSuggestingCurrencyWorkParameter
    {
        /// <summary>Kurs z dnia wystawienia/sprzedaży dokumentu.</summary>
        ExchangeRateDate = 0,
        /// <summary>Kurs z ostatniego dnia roboczego przed datą dokumentu.</summary>
        LastWorkingDayBefore = 1,
        /// <summary>Kurs z dnia poprzedniego.</summary>
        PreviousDay = 2
    }
}
