// Stand-in for DevExpress.XtraReports.UI.XRTableCell (DevExpress, not served): a table cell; Weight is its share of the row width.
namespace DevExpress.XtraReports.UI
{
    public partial class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1D;
    }
}
