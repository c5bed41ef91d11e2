// Stand-in for the ComponentStorage collection of DevExpress.XtraReports.UI.XtraReport (DevExpress, not served): non-visual components of a report.
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRComponentCollection : List<IComponent>
    {
        public void AddRange(IComponent[] components)
        {
            base.AddRange(components);
        }
    }
}
