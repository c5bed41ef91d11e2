/*
 * Contractor reference given by a nullable Id or by a Code.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Kontrahent zamówienia.
    /// </summary>
    public class PriceOrderContractor
    {
        public int? Id { get; set; }
        public string Code { get; set; }
    }
}
