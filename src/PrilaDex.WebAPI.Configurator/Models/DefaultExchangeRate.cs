/*
 * Pairs an exchange rate name with its default numeric value.
 */
namespace PrilaDex.WebAPI.Configurator.Models
{
    public class DefaultExchangeRate
    {
        public string Name { get; set; }

        public double DefaultValue { get; set; }
    }
}
