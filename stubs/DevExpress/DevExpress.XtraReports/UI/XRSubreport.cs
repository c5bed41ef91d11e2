// Stand-in for DevExpress.XtraReports.UI.XRSubreport (DevExpress, not served): prints another report in place.
namespace DevExpress.XtraReports.UI
{
    public partial class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
    }
}
