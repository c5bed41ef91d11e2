using System;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Pozycja (lub element kompletu), której ilość różni się od sumy ilości wskazanych dostaw.
    /// </summary>
    public class InvalidDeliveriesPosition
    {
        public bool IsSetElement { get; set; }
        public int Index { get; set; }
        public int? SetElementIndex { get; set; }
        public decimal DeliverySumInPositionUoM { get; set; }
        public decimal QuantityDifference { get; set; }
        public Enum PositionUoM { get; set; }
    }
}
