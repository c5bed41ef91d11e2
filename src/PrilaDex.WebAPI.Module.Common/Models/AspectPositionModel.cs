/*
 * Holds one division row from a position's aspect split, together with the position's quantity and
 * net values, and ten nullable dimension slots.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Rozksięgowanie (aspekt) pozycji dokumentu: wiersz dim.Divisions_hm wraz z ilością i wartościami pozycji.
    /// </summary>
    public class AspectPositionModel : IReadModel
    {
        public int Oid { get; set; }
        public decimal Quantity { get; set; }
        public decimal NetValue { get; set; }
        public decimal NetValuePLN { get; set; }
        /// <summary>
        /// DivisionOid is nullable, so a row may carry no division id.
        /// </summary>
        public int? DivisionOid { get; set; }
        public string DivisionGuid { get; set; }
        public decimal DivisionPercent { get; set; }
        public decimal DivisionAmount { get; set; }
        public decimal DivisionQuantity { get; set; }
        /// <summary>
        /// Dim0 through Dim9 are ten separate nullable slots; null means that slot has no value.
        /// </summary>
        public int? Dim0 { get; set; }
        public int? Dim1 { get; set; }
        public int? Dim2 { get; set; }
        public int? Dim3 { get; set; }
        public int? Dim4 { get; set; }
        public int? Dim5 { get; set; }
        public int? Dim6 { get; set; }
        public int? Dim7 { get; set; }
        public int? Dim8 { get; set; }
        public int? Dim9 { get; set; }
    }
}
