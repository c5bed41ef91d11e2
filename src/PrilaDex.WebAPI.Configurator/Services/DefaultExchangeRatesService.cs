/*
 * Adapts the currency-exchange library's default-rate operations to the configurator's
 * DefaultExchangeRate model. Reads turn the key/value pairs into a name and a double value. Writes
 * project each rate into a library Settings record in section DefaultExchangeRates of file
 * WEBAPI.HM, then pass the sequence to the injected update service and return its boolean result.
 */
using PrilaDex.WebAPI.Configurator.Interfaces;
using PrilaDex.WebAPI.Configurator.Models;
using Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Configurator.Services
{
    public class DefaultExchangeRatesService : IDefaultExchangeRatesService
    {
        private readonly IDefaultExchangeUpdateService _defaultExchangeRatesService;

        public DefaultExchangeRatesService(IDefaultExchangeUpdateService defaultExchangeRatesService)
        {
            _defaultExchangeRatesService = defaultExchangeRatesService;
        }
        /// <summary>
        /// Lists currencies that can still receive a default: every exchange rate name that is not
        /// already a key among the defaults. For example, rates USD, EUR and GBP with a default for
        /// EUR yield USD and GBP.
        /// </summary>
        public async Task<IEnumerable<string>> GetAvailableCurrencyRatesAsync(CancellationToken cancellationToken)
        {
            var defaultExchangeRates = await _defaultExchangeRatesService.GetDefaultExchangeRatesAsync(cancellationToken);

            // The two service calls run one after the other, and the filter scans the defaults
            // once for each currency.
            return (await _defaultExchangeRatesService.GetExchangeRatesAsync(cancellationToken)).Where(c => !(defaultExchangeRates.Any(d => d.Key == c))).ToList();
        }

        public async Task<IEnumerable<DefaultExchangeRate>> GetDefaultExchangeRatesAsync(CancellationToken cancellationToken)
        {
            var defaultExchangeRates = await _defaultExchangeRatesService.GetDefaultExchangeRatesAsync(cancellationToken);

            if (!defaultExchangeRates.Any())
                return Enumerable.Empty<DefaultExchangeRate>();

            return defaultExchangeRates.Select(c => new DefaultExchangeRate
            {
                Name = c.Key,
                DefaultValue = System.Convert.ToDouble(c.Value)

            }).ToList();
        }
        public async Task<bool> AddDefaultExchangeRatesAsync(IEnumerable<DefaultExchangeRate> defaultExchangeRates, CancellationToken cancellationToken)
        {
            // The projection is deferred and runs when the update service enumerates it.
            // DefaultValue.ToString() formats with the current culture, so the decimal separator
            // depends on the machine's settings.
            var settings = defaultExchangeRates.Select(c => new Lorvomex.WebApi.CurrencyExchange.Shared.Models.Settings
            {
                File = "WEBAPI.HM",
                Key = c.Name,
                Value = c.DefaultValue.ToString(),
                Section = "DefaultExchangeRates"
            });

            return await _defaultExchangeRatesService.AddDefaultCurrencyRatesAsync(settings, cancellationToken);
        }

        public async Task<bool> RemoveDefaultExchangeRatesAsync(IEnumerable<DefaultExchangeRate> exchangeRates, CancellationToken cancellationToken)
        {
            var settings = exchangeRates.Select(c => new Lorvomex.WebApi.CurrencyExchange.Shared.Models.Settings
            {
                File = "WEBAPI.HM",
                Key = c.Name,
                Value = c.DefaultValue.ToString(),
                Section = "DefaultExchangeRates"
            });

            // An empty input returns false without calling the service. Any() enumerates the
            // projection once, and the service enumerates it again.
            return settings.Any() && await _defaultExchangeRatesService.RemoveDefaultExchangeRatesAsync(settings, cancellationToken);
        }

        public async Task<bool> UpdateDefaultExchangeRatesAsync(IEnumerable<DefaultExchangeRate> defaultExchangeRates, CancellationToken cancellationToken)
        {
            var settings = defaultExchangeRates.Select(c => new Lorvomex.WebApi.CurrencyExchange.Shared.Models.Settings
            {
                File = "WEBAPI.HM",
                Key = c.Name,
                Value = c.DefaultValue.ToString(),
                Section = "DefaultExchangeRates"
            });

            // Unlike removal, an empty input is still passed to the service, and its result is
            // returned.
            return await _defaultExchangeRatesService.UpdateDefaultExchaneRatesAsync(settings, cancellationToken);
        }
    }
}
