/*
 * One price entry in a price list: sale price type, price kind, factor type, a nullable Value and
 * a currency code.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists
{
    /// <summary>
    /// Cena w cenniku.
    /// </summary>
    public class PriceListDetails
    {
        public enumSalePriceType PriceType { get; set; }
        public enumPriceKind PriceKind { get; set; }
        public enumPriceFactorType Type { get; set; }
        public decimal? Value { get; set; }
        public string Currency { get; set; }
    }
}
