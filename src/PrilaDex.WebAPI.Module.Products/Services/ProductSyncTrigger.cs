/*
 * Three enums group trigger names for products, product dimensions and base prices; each member
 * carries a SyncTrigger attribute with two strings.
 */
using PrilaDex.WebAPI.Attributes;

namespace PrilaDex.WebAPI.Module.Products.Services
{
    internal enum ProductSyncTrigger
    {
        [SyncTrigger("HM", "HM.TW")]
        WS_TWLogs_AD,
        [SyncTrigger("HM", "HM.TW")]
        WS_TWLogs_AIU
    }
    internal enum Product_DimensionsSyncTrigger
    {
        [SyncTrigger("SSCommon", "SSCommon.ProductClassification")]
        WS_PCLogs_AIU
    }
    internal enum Product_BasePricesSyncTrigger
    {
        [SyncTrigger("HM", "HM.CN")]
        WS_TWCNLogs_AIU
    }
}
