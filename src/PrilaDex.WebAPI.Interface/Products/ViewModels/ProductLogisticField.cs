/*
 * Named logistic value with its unit and unit type name; Value is nullable, so it may be left
 * empty.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Pole logistyczne towaru.
    /// </summary>
    public class ProductLogisticField
    {
        public string UnitTypeName { get; set; }
        public string Name { get; set; }
        public decimal? Value { get; set; }
        public string Unit { get; set; }
    }
}
