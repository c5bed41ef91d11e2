/*
 * Ordered item: a product Code with a decimal Quantity, which allows fractions.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Pozycja zamówienia.
    /// </summary>
    public class PriceOrderProduct
    {
        public string Code { get; set; }
        public decimal Quantity { get; set; }
    }
}
