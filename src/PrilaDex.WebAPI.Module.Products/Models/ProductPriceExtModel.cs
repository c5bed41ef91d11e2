/*
 * Adds code, name and active flag to ProductPriceModel, and re-declares IReadModel, which is
 * already inherited.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductPriceExtModel : ProductPriceModel, IReadModel
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }
    }
}
