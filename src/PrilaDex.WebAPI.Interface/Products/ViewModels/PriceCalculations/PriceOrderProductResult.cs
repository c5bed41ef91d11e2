/*
 * Priced order item carrying both the integer product Id and its Code, plus Quantity and Price.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Wyliczona cena pozycji zamówienia.
    /// </summary>
    public class PriceOrderProductResult
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
    }
}
