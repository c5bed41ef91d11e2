/*
 * Intrastat settings: a weight ratio, and a complementary unit with its ratio and a flag saying
 * whether that unit is used.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Ustawienia Intrastat towaru.
    /// </summary>
    public class ProductIntrastat
    {
        public decimal RatioOfWeight { get; set; }
        public decimal RatioOfComplementaryUM { get; set; }
        public string ComplementaryUM { get; set; }
        public bool UseComplementaryUM { get; set; }
    }
}
