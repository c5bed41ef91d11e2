// Stand-in for DevExpress.XtraReports.Expressions.ReportCustomFunctionOperatorBase (DevExpress, not served): base of the custom functions used in report expressions.
using System;
using DevExpress.Data.Filtering;

namespace DevExpress.XtraReports.Expressions
{
    public abstract class ReportCustomFunctionOperatorBase : ICustomFunctionOperator
    {
        public abstract string Name { get; }
        public abstract string Description { get; }
        public abstract string FunctionCategory { get; }
        public abstract int MinOperandCount { get; }
        public abstract int MaxOperandCount { get; }

        public abstract object Evaluate(params object[] operands);

        public virtual bool IsValidOperandCount(int count)
        {
            return count >= MinOperandCount && (MaxOperandCount < 0 || count <= MaxOperandCount);
        }

        public virtual bool IsValidOperandType(int operandIndex, int operandCount, Type type)
        {
            return true;
        }

        public virtual Type ResultType(params Type[] operands)
        {
            return typeof(object);
        }
    }
}
