// Stand-in for DevExpress.XtraReports.UI.XRPictureBox (DevExpress, not served): an image from a URL/file (the stand-in writer leaves images out).
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XRPictureBox : XRControl
    {
        public string ImageUrl { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public ImageAlignment ImageAlignment { get; set; }
        public ValueSuppressType ProcessNullValues { get; set; }
    }
}
