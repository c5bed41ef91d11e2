/*
 * Treats a null sequence and one with no elements alike; Any reads at most the first element.
 */
using System.Linq;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Base.ExtensionMethods
{
	public static class IEnumerableExt
	{
		public static bool IsNullOrEmpty<T>(this IEnumerable<T> list)
		{
			return list is null || !list.Any();
		}
	}
}
