// Stand-in for DevExpress.XtraReports.UI.XRPageInfo (DevExpress, not served): prints page information (the page number by default).
namespace DevExpress.XtraReports.UI
{
    public partial class XRPageInfo : XRLabel
    {
    }
}
