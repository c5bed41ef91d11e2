// Stand-in for DevExpress.XtraReports.UI.TopMarginBand (DevExpress, not served): the top page margin band.
namespace DevExpress.XtraReports.UI
{
    public partial class TopMarginBand : Band
    {
    }
}
