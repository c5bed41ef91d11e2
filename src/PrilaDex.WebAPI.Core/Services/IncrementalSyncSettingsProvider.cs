/*
 * Exposes per-entity incremental sync flags. Each flag is read from the SNC settings section on
 * every property access, with no caching.
 */
using PrilaDex.WebAPI.Base.Interfaces;

namespace PrilaDex.WebAPI.Core.Services
{
    public class IncrementalSyncSettingsProvider : IIncrementalSyncSettingsProvider
    {
        private readonly ISettingsProvider settingsProvider;

        public IncrementalSyncSettingsProvider(ISettingsProvider settingsProvider)
        {
            this.settingsProvider = settingsProvider;
        }

        public bool ProductIncrementalSyncStatus => settingsProvider.GetBool("SNC", "Product", false);
        public bool PriceListIncrementalSyncStatus => settingsProvider.GetBool("SNC", "PriceList", false);
        public bool ContractorIncrementalSyncStatus => settingsProvider.GetBool("SNC", "Contractor", false);
        /// <summary>
        /// Stock is the only flag that defaults to true when the setting is absent; all the others
        /// default to false.
        /// </summary>
        public bool StockIncrementalSyncStatus => settingsProvider.GetBool("SNC", "Stock", true);
        public bool SaleIncrementalSyncStatus => settingsProvider.GetBool("SNC", "Sale", false);
        public bool OrderIncrementalSyncStatus => settingsProvider.GetBool("SNC", "Order", false);

    }
}
