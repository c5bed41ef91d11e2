/*
 * Read-only flags, one per data area (products, price lists, contractors, stock, sales, orders),
 * telling whether incremental sync is on for it.
 */
namespace PrilaDex.WebAPI.Base.Interfaces
{
    public interface IIncrementalSyncSettingsProvider
    {
        bool ProductIncrementalSyncStatus { get; }

        bool PriceListIncrementalSyncStatus { get; }

        bool ContractorIncrementalSyncStatus { get; }

        bool StockIncrementalSyncStatus { get; }

        bool SaleIncrementalSyncStatus { get; }

        bool OrderIncrementalSyncStatus { get; }
    }
}
