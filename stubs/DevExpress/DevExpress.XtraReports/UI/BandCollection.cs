// Stand-in for DevExpress.XtraReports.UI.BandCollection (DevExpress, not served): the bands of a report.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class BandCollection : Collection<Band>
    {
        private readonly XtraReport owner;

        public BandCollection(XtraReport owner)
        {
            this.owner = owner;
        }

        public void AddRange(Band[] bands)
        {
            foreach (Band band in bands)
            {
                Add(band);
            }
        }

        public Band this[string name]
        {
            get
            {
                foreach (Band band in this)
                {
                    if (band.Name == name) return band;
                }
                return null;
            }
        }

        public T GetBandByType<T>() where T : Band
        {
            foreach (Band band in this)
            {
                if (band is T typed) return typed;
            }
            return null;
        }

        protected override void InsertItem(int index, Band item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
