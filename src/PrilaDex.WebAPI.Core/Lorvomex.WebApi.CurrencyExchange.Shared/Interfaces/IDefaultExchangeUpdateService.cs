using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces
{
    /// <summary>Defines a service contract for updating the default currency exchange rates in FKF and Wapi settings.</summary>
    public interface IDefaultExchangeUpdateService
    {
        /// <summary>Gets the exchange rates from the default exchange rates settings in FKF.</summary>
        /// <param name="token">The cancellation token for the async operation.</param>
        /// <returns>An enumerable of <see cref="string"/> objects containing currency codes with exchanges rates enabled.</returns>
        Task<IEnumerable<string>> GetExchangeRatesAsync(CancellationToken token);

        /// <summary>Retrieves all default exchange rate entities from the database.</summary>
        /// <param name="token">The cancellation token for the asynchronous operation.</param>
        /// <remarks>
        /// This method gets all default exchange rates in the database, including settings with disabled exchange rates for currencies. They should be
        /// filtered out for a specific use-case.
        /// </remarks>
        /// <returns>An enumerable collection of <see cref="Settings"/> objects representing the default exchange rates in the database.</returns>
        Task<IEnumerable<Settings>> GetDefaultExchangeRatesAsync(CancellationToken token);

        /// <summary>Gets the specified default exchange rate from the database.</summary>
        /// <param name="code">The currency code of the exchange rate to get from the database.</param>
        /// <param name="token">The cancellation token for the asynchronous operation.</param>
        /// <returns>A task whose result is the <see cref="Settings"/> entity with the exchange rate data.</returns>
        Task<Settings> GetDefaultExchangeRateAsync(string code, CancellationToken token);

        /// <summary>
        /// Adds default exchange rates to the database.
        /// </summary>
        /// <param name="settings">The <see cref="Settings"/> objects to add to the database.</param>
        /// <param name="token">The cancellation token object for the async operation.</param>
        /// <returns>A `Task` whose result is `true` if the operation has succeeded; otherwise `false`.</returns>
        Task<bool> AddDefaultCurrencyRatesAsync(IEnumerable<Settings> settings, CancellationToken token);

        /// <summary>
        /// Removes default exchange rates from the database.
        /// </summary>
        /// <param name="settings">The <see cref="Settings"/> objects to remove from the database.</param>
        /// <param name="token">The cancellation token object for the async operation.</param>
        /// <returns>A `Task` whose result is `true` if the operation has succeeded; otherwise `false`.</returns>
        Task<bool> RemoveDefaultExchangeRatesAsync(IEnumerable<Settings> settings, CancellationToken token);

        /// <summary>
        /// Updates the default exchange rates in the database.
        /// </summary>
        /// <param name="settings">The <see cref="Settings"/> objects to update with information from the NBP.</param>
        /// <param name="token">The cancellation token object for the async operation.</param>
        /// <returns>A `Task` whose result is `true` if the operation has succeeded; otherwise `false`.</returns>
        Task<bool> UpdateDefaultExchaneRatesAsync(IEnumerable<Settings> settings, CancellationToken token);
    }
}
