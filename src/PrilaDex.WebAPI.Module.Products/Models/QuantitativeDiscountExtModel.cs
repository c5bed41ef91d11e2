/*
 * Adds code, name and active flag to the quantitative discount, and re-declares IReadModel, which
 * is already inherited from its base.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class QuantitativeDiscountExtModel : QuantitativeDiscountModel, IReadModel
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }
    }
}
