/*
 * One logistic field of a product unit type, with its name and unit; the value is nullable, so a
 * field can be listed without a number.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductLogisticFieldModel : IReadModel
    {
        public int Oid { get; set; }

        public string UnitTypeName { get; set; }

        public string LogisticFieldName { get; set; }

        public decimal? LogisticFieldValue { get; set; }

        public string LogisticFieldUnit { get; set; }
    }
}
