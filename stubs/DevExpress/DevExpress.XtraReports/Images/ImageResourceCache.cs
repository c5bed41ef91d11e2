// Stand-in for DevExpress.Images.ImageResourceCache (DevExpress, designer-only, not served): holds no images here.
using DevExpress.Utils.Svg;

namespace DevExpress.Images
{
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();

        public SvgImage GetSvgImage(string name)
        {
            return null;
        }
    }
}
