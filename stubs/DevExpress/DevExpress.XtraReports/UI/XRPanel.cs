// Stand-in for DevExpress.XtraReports.UI.XRPanel (DevExpress, not served): a container of controls.
namespace DevExpress.XtraReports.UI
{
    public partial class XRPanel : XRControl
    {
    }
}
