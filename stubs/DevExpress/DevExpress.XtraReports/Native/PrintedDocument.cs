// Part of the DevExpress XtraReports stand-in (DevExpress, not served): the printed lines of a report, in order.
using System.Collections.Generic;

namespace DevExpress.XtraReports.Native
{
    internal sealed class PrintedDocument
    {
        public List<PrintedLine> Lines { get; } = new List<PrintedLine>();
    }

    internal sealed class PrintedLine
    {
        public List<PrintedItem> Items { get; } = new List<PrintedItem>();
        public bool IsRule { get; set; }
        public float X { get; set; }
        public float Width { get; set; }
    }

    internal sealed class PrintedItem
    {
        public string Text { get; set; }
        public float X { get; set; }
        public float Width { get; set; }
        public float FontSize { get; set; }
        public bool Bold { get; set; }
        public DevExpress.XtraPrinting.TextAlignment Alignment { get; set; }
    }
}
