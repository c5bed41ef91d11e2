// Stand-in for DevExpress.XtraReports.UI.XRLabel (DevExpress, not served): a text label.
namespace DevExpress.XtraReports.UI
{
    public partial class XRLabel : XRControl
    {
        public bool AutoWidth { get; set; }
    }
}
