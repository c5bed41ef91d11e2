// Stand-in for DevExpress.XtraReports.UI.GroupFooterBand (DevExpress, not served): a group footer band.
namespace DevExpress.XtraReports.UI
{
    public partial class GroupFooterBand : Band
    {
    }
}
