// Stand-in for DevExpress.XtraReports.UI.GetValueEventArgs (DevExpress, not served): value of a calculated field for the current row.
using System;

namespace DevExpress.XtraReports.UI
{
    public class GetValueEventArgs : EventArgs
    {
        public GetValueEventArgs(XtraReport report, object row)
        {
            Report = report;
            Row = row;
        }

        public XtraReport Report { get; }
        public object Row { get; }
        public object Value { get; set; }
    }
}
