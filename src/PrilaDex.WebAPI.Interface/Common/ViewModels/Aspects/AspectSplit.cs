/*
 * Data holder for splitting one position across dimension values, with Percent, Amount and
 * Quantity shares and ten nullable slots from Dim0 to Dim9.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects
{
    /// <summary>
    /// Rozksięgowanie pozycji na wymiary aspektu (Dim0..Dim9: identyfikatory wartości wymiarów)
    /// </summary>
    public class AspectSplit
    {
        public int? Id { get; set; }
        public string Guid { get; set; }
        public decimal Percent { get; set; }
        public decimal Amount { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// A null slot holds no dimension value, and only these ten fixed slots exist, so one split
        /// names at most ten dimensions.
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
