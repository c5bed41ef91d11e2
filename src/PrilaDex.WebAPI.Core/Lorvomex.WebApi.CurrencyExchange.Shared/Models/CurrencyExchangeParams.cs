/*
 * Plain options object with no logic: a table name, a rate date held as text, a start date and two
 * boolean flags.
 */
using System;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models
{
    public class CurrencyExchangeParams
    {
        public string Table { get; set; }

        public string CurrencyRateDate { get; set; }

        public DateTime DateFrom { get; set; }

        public bool AddNewCurrencies { get; set; }

        public bool ReplaceCurrencies { get; set; }
    }
}
