/*
 * Holds shared string constants: a configuration section name and an API description text.
 */
namespace Lorvomex.WebApi.CurrencyExchange.Shared.Consts
{
    public class CommonConsts
    {
        public const string DefaultExchangeRatesSection = "DefaultExchangeRates";
        public const string ApiDescription = "WEBAPI.HM";
    }
}
