// Stand-in for DevExpress.XtraReports.UI.XRTableCellCollection (DevExpress, not served).
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRTableCellCollection : Collection<XRTableCell>
    {
        private readonly XRTableRow owner;

        public XRTableCellCollection(XRTableRow owner)
        {
            this.owner = owner;
        }

        public void AddRange(XRTableCell[] cells)
        {
            foreach (XRTableCell cell in cells)
            {
                Add(cell);
            }
        }

        protected override void InsertItem(int index, XRTableCell item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
