/*
 * Abstract base product model tied by ClassDefinition to the WS_Products table; it cannot be
 * instantiated, only derived from.
 */
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.Module.Products.Models
{

    [ClassDefinition(TableName = "WS_Products")]
    public abstract class ProductModel : IReadModel
    {
        public int Oid { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
