// Stand-in for DevExpress.XtraReports.UI.ExpressionBinding (DevExpress, not served): binds a control property to an expression of the current data row.
namespace DevExpress.XtraReports.UI
{
    public partial class ExpressionBinding
    {
        public ExpressionBinding() { }

        public ExpressionBinding(string propertyName, string expression)
            : this("BeforePrint", propertyName, expression)
        {
        }

        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName;
            PropertyName = propertyName;
            Expression = expression;
        }

        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }
}
