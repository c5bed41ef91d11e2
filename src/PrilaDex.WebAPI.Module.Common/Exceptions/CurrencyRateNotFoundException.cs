using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Brak kursu waluty z dnia.
    /// </summary>
    public partial class CurrencyRateNotFoundException : Exception
    {
        public CurrencyRateNotFoundException(string currency, DateTime date) : base($"Nie odnaleziono kursu waluty [{currency}] z dnia [{date:yyyy-MM-dd}].") { }
    }
}
