// Stand-in for DevExpress.Utils.Svg.SvgImage (DevExpress WinForms, not served): holds a ready raster image.
using System.Drawing;

namespace DevExpress.Utils.Svg
{
    public class SvgImage
    {
        public SvgImage(Image image) { Image = image; }

        public Image Image { get; }

        public Image Render(Size size) => Image == null ? null : new Bitmap(Image, size.IsEmpty ? Image.Size : size);

        public static implicit operator SvgImage(Image image) => image == null ? null : new SvgImage(image);
    }
}
