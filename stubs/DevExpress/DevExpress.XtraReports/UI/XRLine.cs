// Stand-in for DevExpress.XtraReports.UI.XRLine (DevExpress, not served): a drawn line.
namespace DevExpress.XtraReports.UI
{
    public partial class XRLine : XRControl
    {
        public float LineWidth { get; set; } = 1F;
    }
}
