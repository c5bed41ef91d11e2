/*
 * Type, kind, value and currency of one sale price; a reduced form of ProductSalePriceBase without
 * markup, profit or base-price link data.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Cena sprzedaży elementu listy towarów.
    /// </summary>
    public class ProductListElementSalePrice
    {
        public enumSalePriceType Type { get; set; }
        public enumPriceKind Kind { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }
    }
}
