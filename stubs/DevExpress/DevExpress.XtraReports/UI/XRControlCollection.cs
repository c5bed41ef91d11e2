// Stand-in for DevExpress.XtraReports.UI.XRControlCollection (DevExpress, not served): child controls of a band or container.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControlCollection : Collection<XRControl>
    {
        private readonly XRControl owner;

        public XRControlCollection(XRControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(XRControl[] controls)
        {
            foreach (XRControl control in controls)
            {
                Add(control);
            }
        }

        public XRControl this[string name]
        {
            get
            {
                foreach (XRControl control in this)
                {
                    if (control.Name == name) return control;
                }
                return null;
            }
        }

        protected override void InsertItem(int index, XRControl item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
