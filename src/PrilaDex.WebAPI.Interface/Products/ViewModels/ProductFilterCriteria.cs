/*
 * Range-style product filter. For each of code, name, barcode, CN, fiscal name and marker it holds
 * a mode plus From and To bounds. An optional active flag and a list of dimension criteria
 * complete it.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Kryteria filtrowania towarów (filtr programu Handel).
    /// </summary>
    public class ProductFilterCriteria
    {
        public enumFilterCriteriaMode? Code_Mode { get; set; }
        public string Code_From { get; set; }
        public string Code_To { get; set; }
        public enumFilterCriteriaMode? Name_Mode { get; set; }
        public string Name_From { get; set; }
        public string Name_To { get; set; }
        public enumFilterCriteriaMode? Barcode_Mode { get; set; }
        public string Barcode_From { get; set; }
        public string Barcode_To { get; set; }
        public enumFilterCriteriaMode? CN_Mode { get; set; }
        /// <summary>
        /// CN bounds are long? rather than strings, unlike the other text fields.
        /// </summary>
        public long? CN_From { get; set; }
        public long? CN_To { get; set; }
        public enumFilterCriteriaMode? FiscalName_Mode { get; set; }
        public string FiscalName_From { get; set; }
        public string FiscalName_To { get; set; }
        public enumFilterCriteriaMode? Marker_Mode { get; set; }
        /// <summary>
        /// Marker bounds are non-nullable shorts while Marker_Mode is nullable; with only
        /// Marker_Mode set, both bounds read 0.
        /// </summary>
        public short Marker_From { get; set; }
        public short Marker_To { get; set; }
        public bool? Active { get; set; }
        public List<FilterDimensionCriteria> Dimensions { get; set; }
    }
}
