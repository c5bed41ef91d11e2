// Stand-in for DevExpress.XtraReports.UI.Band (DevExpress, not served): a horizontal report band holding controls and sub-bands.
namespace DevExpress.XtraReports.UI
{
    public abstract partial class Band : XRControl
    {
        protected Band()
        {
            SubBands = new SubBandCollection(this);
        }

        private float heightF;

        public override float HeightF { get => heightF; set => heightF = value; }

        public SubBandCollection SubBands { get; }

        public bool PageBreak { get; set; }
    }
}
