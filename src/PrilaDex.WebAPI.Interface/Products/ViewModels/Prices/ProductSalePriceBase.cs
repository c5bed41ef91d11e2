/*
 * One sale price: its type and kind, value with currency, markup and profit percentages, and
 * whether it is linked with the base price; ProductSalePrice adds AutomaticValue.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Cena sprzedaży towaru.
    /// </summary>
    public class ProductSalePriceBase
    {
        public enumSalePriceType Type { get; set; }
        public enumPriceKind Kind { get; set; }
        public bool LinkedWithBasePrice { get; set; }
        public enumPriceParameter PriceParameter { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }
        public decimal MarkupPercent { get; set; }
        public decimal ProfitPercent { get; set; }
    }
}
