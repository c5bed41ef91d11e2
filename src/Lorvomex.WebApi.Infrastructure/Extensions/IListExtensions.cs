/*
 * Computes a hash of a list's elements that depends on their order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Lorvomex.WebApi.Infrastructure.Extensions
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class IListExtensions
    {
        public static int GetSequenceHashCode<T>(this IList<T> sequence)
        {
            if (sequence == null)
            {
                // A null list gives 0, while an empty list gives the seed 487.
                return 0;
            }

            // Starts from 487 and adds current*31 plus each item's hash, unchecked; hashes 1 then
            // 2 give 468040.
            return sequence.Aggregate(487, (current, item) => unchecked((current * 31) + item.GetHashCode()));
        }
    }
}
