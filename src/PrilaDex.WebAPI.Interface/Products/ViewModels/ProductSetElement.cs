/*
 * One component of a product set: identity and Quantity, alongside a DisplayQuantity with its
 * DisplayUM unit.
 */
namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Element kompletu.
    /// </summary>
    public class ProductSetElement
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public decimal Quantity { get; set; }
        public decimal DisplayQuantity { get; set; }
        public string DisplayUM { get; set; }
    }
}
