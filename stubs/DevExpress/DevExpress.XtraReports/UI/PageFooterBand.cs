// Stand-in for DevExpress.XtraReports.UI.PageFooterBand (DevExpress, not served): the band printed at the bottom of the page.
namespace DevExpress.XtraReports.UI
{
    public partial class PageFooterBand : Band
    {
    }
}
