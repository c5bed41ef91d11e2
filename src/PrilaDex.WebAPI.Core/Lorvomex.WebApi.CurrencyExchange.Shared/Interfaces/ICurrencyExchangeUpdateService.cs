using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces
{
    /// <summary>Defines a service contract for updating the currency exchange rates from the NBP service.</summary>
    public interface ICurrencyExchangeUpdateService
    {
        /// <summary>Updates the currency exchange rates from the NBP web service.</summary>
        /// <param name="cancellationToken">The cancellation token used in the async operation.</param>
        /// <param name="defaultExchangeRatePriority">If set to `true`, the default exchange rate will be updated; otherwise only the
        /// regular exchange rates will be updated.</param>
        /// <returns>A task whose result is `true` if the update operation has succeeded; otherwise `false`.</returns>
        Task<bool> UpdateCurrencyExchangeFromNbpAsync(CancellationToken cancellationToken, bool defaultExchangeRatePriority = false);
    }
}
