/*
 * Result row for one product: its Id, a Quantity and the Price computed for it.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Wyliczona cena towaru.
    /// </summary>
    public class PriceCalculationProductResult
    {
        public int Id { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
    }
}
