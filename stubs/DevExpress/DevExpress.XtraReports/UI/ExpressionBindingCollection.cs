// Stand-in for DevExpress.XtraReports.UI.ExpressionBindingCollection (DevExpress, not served).
using System.Collections.Generic;

namespace DevExpress.XtraReports.UI
{
    public partial class ExpressionBindingCollection : List<ExpressionBinding>
    {
        public void AddRange(ExpressionBinding[] bindings)
        {
            base.AddRange(bindings);
        }
    }
}
