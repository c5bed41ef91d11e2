namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Towar do wyliczenia ceny.
    /// </summary>
    public class PriceCalculationProduct
    {
        public int Id { get; set; }
        public decimal Quantity { get; set; }
    }
}
