// Stand-in for DevExpress.XtraReports.UI.SubBandCollection (DevExpress, not served).
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class SubBandCollection : Collection<SubBand>
    {
        private readonly Band owner;

        public SubBandCollection(Band owner)
        {
            this.owner = owner;
        }

        public void AddRange(SubBand[] bands)
        {
            foreach (SubBand band in bands)
            {
                Add(band);
            }
        }

        protected override void InsertItem(int index, SubBand item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
