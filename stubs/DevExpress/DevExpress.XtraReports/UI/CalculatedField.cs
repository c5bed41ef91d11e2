// Stand-in for DevExpress.XtraReports.UI.CalculatedField (DevExpress, not served): a report field computed by an expression or by its GetValue event.
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public partial class CalculatedField : Component
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Expression { get; set; }
        public string DataMember { get; set; }
        public FieldType FieldType { get; set; }

        public event GetValueEventHandler GetValue;

        /// <summary>Value for a row: the GetValue handlers' result, else the expression's.</summary>
        public object GetValueFor(XtraReport report, object row)
        {
            var args = new GetValueEventArgs(report, row);
            if (!string.IsNullOrEmpty(Expression))
            {
                args.Value = Expressions.CriteriaEvaluator.Evaluate(report, Expression, row);
            }
            GetValue?.Invoke(this, args);
            return args.Value;
        }
    }
}
