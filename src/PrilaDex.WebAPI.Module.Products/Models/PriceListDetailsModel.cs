/*
 * Row shape returned for a price list's product and product-kind details; Value is nullable, so a
 * row may carry no amount.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class PriceListDetailsModel : IReadModel
    {
        public int Oid { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public int PriceType { get; set; }

        public int PriceKind { get; set; }

        public decimal? Value { get; set; }

        public string Currency { get; set; }
    }
}
