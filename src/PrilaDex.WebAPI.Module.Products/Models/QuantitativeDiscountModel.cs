/*
 * Read model of a quantity-based discount, with decimal value and quantity, a currency and an
 * integer type.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class QuantitativeDiscountModel : IReadModel
    {
        public int Oid { get; set; }

        public decimal Value { get; set; }

        public decimal Quantity { get; set; }

        public string Currency { get; set; }

        public int Type { get; set; }
    }
}
