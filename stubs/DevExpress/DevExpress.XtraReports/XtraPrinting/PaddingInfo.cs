// Stand-in for DevExpress.XtraPrinting.PaddingInfo (DevExpress, not served): inner padding of a band or control.
namespace DevExpress.XtraPrinting
{
    public partial struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = dpi;
        }

        public PaddingInfo(int left, int right, int top, int bottom)
            : this(left, right, top, bottom, 100F)
        {
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }
}
