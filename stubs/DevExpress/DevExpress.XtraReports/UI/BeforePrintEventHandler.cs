// Stand-in for DevExpress.XtraReports.UI.BeforePrintEventHandler (DevExpress, not served).
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public delegate void BeforePrintEventHandler(object sender, CancelEventArgs e);
}
