// Stand-in for DevExpress.Data.Filtering.ICustomFunctionOperator (DevExpress, not served): a function the criteria language can call.
using System;

namespace DevExpress.Data.Filtering
{
    public interface ICustomFunctionOperator
    {
        string Name { get; }
        object Evaluate(params object[] operands);
        Type ResultType(params Type[] operands);
    }
}
