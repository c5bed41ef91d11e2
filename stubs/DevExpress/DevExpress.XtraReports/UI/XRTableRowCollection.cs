// Stand-in for DevExpress.XtraReports.UI.XRTableRowCollection (DevExpress, not served).
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRTableRowCollection : Collection<XRTableRow>
    {
        private readonly XRTable owner;

        public XRTableRowCollection(XRTable owner)
        {
            this.owner = owner;
        }

        public void AddRange(XRTableRow[] rows)
        {
            foreach (XRTableRow row in rows)
            {
                Add(row);
            }
        }

        protected override void InsertItem(int index, XRTableRow item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
