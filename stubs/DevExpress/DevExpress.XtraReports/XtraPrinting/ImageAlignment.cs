// Stand-in for DevExpress.XtraPrinting.ImageAlignment (DevExpress, not served).
namespace DevExpress.XtraPrinting
{
    public enum ImageAlignment
    {
        Default = 0,
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }
}
