// Stand-in for DevExpress.XtraEditors.SimpleButton (DevExpress WinForms, not served): a System.Windows.Forms Button showing its image.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public class SimpleButtonImageOptions
    {
        private readonly SimpleButton owner;
        private SvgImage svgImage;
        private Size svgImageSize;

        internal SimpleButtonImageOptions(SimpleButton owner) { this.owner = owner; }

        public ImageLocation Location { get; set; }

        public SvgImage SvgImage { get => svgImage; set { svgImage = value; owner.ApplyImage(); } }

        public Size SvgImageSize { get => svgImageSize; set { svgImageSize = value; owner.ApplyImage(); } }

        public Image Image { get => owner.Image; set => owner.Image = value; }
    }

    public class SimpleButton : Button
    {
        private string toolTip;

        public SimpleButton()
        {
            ImageOptions = new SimpleButtonImageOptions(this);
        }

        public SimpleButtonImageOptions ImageOptions { get; }

        public string ToolTip
        {
            get => toolTip;
            set { toolTip = value; ToolTipController.Shared.SetToolTip(this, value); }
        }

        internal void ApplyImage()
        {
            Image = ImageOptions.SvgImage?.Render(ImageOptions.SvgImageSize);
            // ImageOptions.Location is ignored and the image is always centred, while DevExpress
            // places it by Location.
            ImageAlign = ContentAlignment.MiddleCenter;
        }
    }
}
