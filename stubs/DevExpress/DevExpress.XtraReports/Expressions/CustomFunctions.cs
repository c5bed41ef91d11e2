// Stand-in for DevExpress.XtraReports.Expressions.CustomFunctions (DevExpress, not served): the process-wide registry of custom report functions.
using System;
using System.Collections.Concurrent;
using DevExpress.Data.Filtering;

namespace DevExpress.XtraReports.Expressions
{
    public static class CustomFunctions
    {
        private static readonly ConcurrentDictionary<string, ICustomFunctionOperator> functions =
            new ConcurrentDictionary<string, ICustomFunctionOperator>(StringComparer.OrdinalIgnoreCase);

        public static void Register(ICustomFunctionOperator function)
        {
            Native.ExpressionEvaluator.Fallback = Native.ExpressionEvaluator.Fallback ?? CriteriaEvaluator.Evaluate;
            functions[function.Name] = function;
        }

        public static bool Unregister(string name)
        {
            return functions.TryRemove(name, out _);
        }

        public static ICustomFunctionOperator GetCustomFunction(string name)
        {
            return functions.TryGetValue(name, out var function) ? function : null;
        }
    }
}
