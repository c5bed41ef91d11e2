// Stand-in for DevExpress.XtraReports.UI.PageHeaderBand (DevExpress, not served): the band printed at the top of the page.
namespace DevExpress.XtraReports.UI
{
    public partial class PageHeaderBand : Band
    {
    }
}
