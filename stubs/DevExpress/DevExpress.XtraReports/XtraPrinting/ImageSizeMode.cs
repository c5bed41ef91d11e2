// Stand-in for DevExpress.XtraPrinting.ImageSizeMode (DevExpress, not served).
namespace DevExpress.XtraPrinting
{
    public enum ImageSizeMode
    {
        Normal = 0,
        StretchImage = 1,
        AutoSize = 2,
        ZoomImage = 3,
        Squeeze = 4,
        Cover = 5,
        Tile = 6
    }
}
