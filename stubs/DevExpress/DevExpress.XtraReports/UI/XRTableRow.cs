// Stand-in for DevExpress.XtraReports.UI.XRTableRow (DevExpress, not served): a table row of cells.
namespace DevExpress.XtraReports.UI
{
    public partial class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection(this);
        }

        public XRTableCellCollection Cells { get; }

        public double Weight { get; set; } = 1D;
    }
}
