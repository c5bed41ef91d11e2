// Stand-in for DevExpress.Utils.Extensions (DevExpress WinForms, not served): ForEach over a sequence.
using System;
using System.Collections.Generic;

namespace DevExpress.Utils.Extensions
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
