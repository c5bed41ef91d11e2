// Stand-in for DevExpress.Drawing.DXGraphicsUnit (DevExpress, not served).
namespace DevExpress.Drawing
{
    public enum DXGraphicsUnit
    {
        World = 0,
        Display = 1,
        Pixel = 2,
        Point = 3,
        Inch = 4,
        Document = 5,
        Millimeter = 6
    }
}
