// Stand-in for DevExpress.Drawing.DXMargins (DevExpress, not served): page margins in report units (1/100 inch).
namespace DevExpress.Drawing
{
    public partial class DXMargins
    {
        public DXMargins() { }

        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public DXMargins(int left, int right, int top, int bottom)
            : this((float)left, right, top, bottom)
        {
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }

        public static implicit operator DXMargins(System.Drawing.Printing.Margins margins)
        {
            return margins == null ? null : new DXMargins(margins.Left, margins.Right, margins.Top, margins.Bottom);
        }
    }
}
