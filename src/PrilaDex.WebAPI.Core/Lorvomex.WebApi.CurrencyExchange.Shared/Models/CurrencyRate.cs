/*
 * Maps one JSON rate entry onto a currency name, a code and three double rates (mid, ask, bid),
 * using the lower-case names in the attributes.
 */
using Newtonsoft.Json;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models
{
    public class CurrencyRate
    {
        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("mid")]
        public double Mid { get; set; }

        [JsonProperty("ask")]
        public double Ask { get; set; }

        [JsonProperty("bid")]
        public double Bid { get; set; }
    }
}
