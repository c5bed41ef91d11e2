/*
 * Product list element carrying one sale price: a nullable link id, an integer type and kind, a
 * decimal value and a currency code.
 */
namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductListElementWithSalePricesModel : ProductListElementModel
    {
        public int? SalePriceLinkOid { get; set; }

        public int SalePriceType { get; set; }

        public int SalePriceKind { get; set; }

        public decimal SalePriceValue { get; set; }

        public string SalePriceCurrency { get; set; }
    }
}
