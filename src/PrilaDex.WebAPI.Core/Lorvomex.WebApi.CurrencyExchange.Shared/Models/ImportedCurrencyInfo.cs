/*
 * Maps a JSON rate table onto a table name, a number, two dates and its CurrencyRate list.
 * Newtonsoft.Json leaves Rates null when the JSON has no "rates" field.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models
{
    public class ImportedCurrencyInfo
    {
        [JsonProperty("table")]
        public string Table { get; set; }

        [JsonProperty("no")]
        public string No { get; set; }

        [JsonProperty("effectiveDate")]
        public DateTime EffectiveDate { get; set; }

        [JsonProperty("tradingDate")]
        public DateTime TradingDate { get; set; }

        [JsonProperty("rates")]
        public IEnumerable<CurrencyRate> Rates { get; set; }
    }
}
