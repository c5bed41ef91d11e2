/*
 * Element of a product set, holding a component id and a decimal quantity.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductSetElementModel : IReadModel
    {
        public int Oid { get; set; }

        public decimal Quantity { get; set; }
    }
}
