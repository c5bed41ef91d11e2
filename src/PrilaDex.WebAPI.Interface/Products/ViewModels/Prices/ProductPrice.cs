/*
 * Amount with its currency; ProductBasePrice adds a Date, and price-bearing models reuse it.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Cena towaru.
    /// </summary>
    public class ProductPrice
    {
        public decimal Value { get; set; }
        public string Currency { get; set; }
    }
}
