/*
 * Product unit settings: record, two additional, default and display unit names, ratios for the
 * additional and default units, and a default-unit kind.
 */
using PrilaDex.HMF.Objects;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Jednostki miary towaru.
    /// </summary>
    public class ProductUnitsOfMeasurement
    {
        public string RecordUM { get; set; }
        public string AdditionalUM1 { get; set; }
        public string AdditionalUM2 { get; set; }
        public string DefaultUM { get; set; }
        public string DisplayUM { get; set; }
        /// <summary>
        /// Its type comes from the HMF.Objects namespace imported above.
        /// </summary>
        public CHandelForte._xJednostkaDomyslna DefaultUMKind { get; set; }
        public decimal RatioOfAdditionalUM1 { get; set; }
        public decimal RatioOfAdditionalUM2 { get; set; }
        public decimal RatioOfDefaultUM { get; set; }
    }
}
