/*
 * Compares, for every sale issue position and each element of a set, the stated quantity with the
 * total of the deliveries chosen for it, and collects one InvalidDeliveriesPosition per mismatch.
 * Validate walks the positions in order and checks first the position itself, then its elements,
 * through the same check method, which skips entries without deliveries.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Services
{
    /// <summary>
    /// Ilość pozycji (i każdego elementu kompletu) ze wskazanymi dostawami musi być równa sumie ilości tych dostaw.
    /// </summary>
    public class PositionDeliveriesQuantityValidator : IPositionDeliveriesQuantityValidator
    {
        public IEnumerable<InvalidDeliveriesPosition> Validate(IEnumerable<SaleDocumentIssuePosition> positions)
        {
            var result = new List<InvalidDeliveriesPosition>();
            int index = 0;
            // A null sequence is treated as empty and yields an empty result.
            foreach (var position in positions ?? new SaleDocumentIssuePosition[0])
            {
                // setElementIndex null marks the position itself rather than one of its set
                // elements.
                var invalid = check(position, index, null);
                if (invalid != null)
                    result.Add(invalid);
                if (position?.Elements != null)
                    for (int i = 0; i < position.Elements.Count; i++)
                    {
                        invalid = check(position.Elements[i], index, i);
                        if (invalid != null)
                            result.Add(invalid);
                    }
                // Incremented for null positions too, so Index always matches the position's place
                // in the input.
                index++;
            }
            return result;
        }

        private static InvalidDeliveriesPosition check(SaleDocumentIssuePositionElement position, int index, int? setElementIndex)
        {
            // An entry without deliveries is not checked, so it never fails.
            if (position?.Deliveries == null || position.Deliveries.Count == 0)
                return null;
            // Null delivery entries are skipped in the sum.
            decimal sum = position.Deliveries.Where(x => x != null).Sum(x => x.Quantity);
            // Exact decimal equality: a quantity of 10 against a sum of 9.999 is reported.
            if (sum == position.Quantity)
                return null;
            // Example: quantity 10 with deliveries 4 and 5 gives sum 9 and QuantityDifference 1,
            // while 6 and 5 give -1. PositionUoM is Basic when the entry names no unit of measure,
            // otherwise Position.
            return new InvalidDeliveriesPosition
            {
                IsSetElement = setElementIndex != null,
                Index = index,
                SetElementIndex = setElementIndex,
                DeliverySumInPositionUoM = sum,
                QuantityDifference = position.Quantity - sum,
                PositionUoM = string.IsNullOrEmpty(position.UnitOfMeasurement) ? enumPositionUnitOfMeasure.Basic : enumPositionUnitOfMeasure.Position
            };
        }
    }
}
