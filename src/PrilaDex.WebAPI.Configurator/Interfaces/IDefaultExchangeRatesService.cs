using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.WebAPI.Configurator.Models;

namespace PrilaDex.WebAPI.Configurator.Interfaces
{
    /// <summary>
    /// Domyślne kursy walut zapisane w bazie Handlu
    /// </summary>
    public interface IDefaultExchangeRatesService
    {
        /// <summary>
        /// Every call takes a cancellation token and works on whole collections of rates at once.
        /// </summary>
        Task<IEnumerable<string>> GetAvailableCurrencyRatesAsync(CancellationToken cancellationToken);

        Task<IEnumerable<DefaultExchangeRate>> GetDefaultExchangeRatesAsync(CancellationToken cancellationToken);

        Task<bool> AddDefaultExchangeRatesAsync(IEnumerable<DefaultExchangeRate> defaultExchangeRates, CancellationToken cancellationToken);

        Task<bool> RemoveDefaultExchangeRatesAsync(IEnumerable<DefaultExchangeRate> exchangeRates, CancellationToken cancellationToken);

        Task<bool> UpdateDefaultExchangeRatesAsync(IEnumerable<DefaultExchangeRate> defaultExchangeRates, CancellationToken cancellationToken);
    }
}
