/*
 * Read model of one product price: type, kind, base-price link flag and parameter, value with
 * currency, and markup and profit; every member except Currency is a value type, so none of them
 * can be null.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductPriceModel : IReadModel
    {
        public int Oid { get; set; }

        public int Type { get; set; }

        public int Kind { get; set; }

        public bool LinkedWithBasePrice { get; set; }

        public int PriceParameter { get; set; }

        public decimal Value { get; set; }

        public string Currency { get; set; }

        public decimal Markup { get; set; }

        public decimal Profit { get; set; }
    }
}
