/*
 * Id, code and name of a contractor or contractor kind attached to a price list.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class PriceListSubjectModel : IReadModel
    {
        public int Oid { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
