/*
 * Product search filter: a text filter per field, a marker filter, and optional active, type,
 * catalog and kind values.
 */
using PrilaDex.WebAPI.Interface.Products.Filters;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Kryteria filtrowania towarów (filtr SQL).
    /// </summary>
    public class ProductCriteriaFilter
    {
        /// <summary>
        /// Active and Type are nullable ints rather than a bool and enumProductType, so callers
        /// pass raw numbers or leave them unset.
        /// </summary>
        public int? Active { get; set; }
        public ProductMarkerFilter Marker { get; set; }
        public ProductTextFilter Code { get; set; }
        public ProductTextFilter Name { get; set; }
        public ProductTextFilter Barcode { get; set; }
        public ProductTextFilter CN { get; set; }
        public ProductTextFilter FiscalName { get; set; }
        public int? Type { get; set; }
        public int? CatalogId { get; set; }
        public int? KindId { get; set; }
    }
}
