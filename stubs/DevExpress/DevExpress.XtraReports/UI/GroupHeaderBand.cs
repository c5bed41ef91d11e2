// Stand-in for DevExpress.XtraReports.UI.GroupHeaderBand (DevExpress, not served): a group header band.
namespace DevExpress.XtraReports.UI
{
    public partial class GroupHeaderBand : Band
    {
    }
}
