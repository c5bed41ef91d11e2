/*
 * Minimal product read model holding an id, an integer type and the PriceSetMode flag.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductBasicInfoModel : IReadModel
    {
        public int Oid { get; set; }

        public int Type { get; set; }

        public bool PriceSetMode { get; set; }
    }
}
