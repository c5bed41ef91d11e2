/*
 * Summary row for product lists. It is also the base of the variants with dimensions and with sale
 * prices, whose copy constructors copy all twelve of these properties.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Element listy towarów.
    /// </summary>
    public class ProductListElement
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public string Unit { get; set; }
        public string DefaultUnit { get; set; }
        /// <summary>
        /// Nullable here, while Product.Type is not.
        /// </summary>
        public enumProductType? Type { get; set; }
        public string VatRate { get; set; }
        public string Barcode { get; set; }
        public string CN { get; set; }
        public string PKWiU { get; set; }
        public string FiscalName { get; set; }
    }
}
