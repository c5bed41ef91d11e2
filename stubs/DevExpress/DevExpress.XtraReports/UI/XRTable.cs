// Stand-in for DevExpress.XtraReports.UI.XRTable (DevExpress, not served): a table of rows and cells.
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRTable : XRControl, ISupportInitialize
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection(this);
        }

        public XRTableRowCollection Rows { get; }

        public ProcessHiddenCellMode ProcessHiddenCellMode { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
