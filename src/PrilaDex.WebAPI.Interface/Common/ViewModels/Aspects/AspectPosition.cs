/*
 * Holds a position's identifier, quantity, net value, net value in PLN and its aspect splits;
 * AspectDocument groups these per document.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects
{
    /// <summary>
    /// Aspekty (rozksięgowania) pozycji
    /// </summary>
    public class AspectPosition
    {
        public int Id { get; set; }
        public decimal Quantity { get; set; }
        public decimal NetValue { get; set; }
        public decimal NetValuePLN { get; set; }
        public List<AspectSplit> Splits { get; set; }
    }
}
