// Stand-in for DevExpress.XtraReports.UI.StylePriority (DevExpress, not served): which own style values a control uses.
namespace DevExpress.XtraReports.UI
{
    public partial class StylePriority
    {
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }
}
