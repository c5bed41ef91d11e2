// Stand-in for DevExpress.XtraReports.UI.BottomMarginBand (DevExpress, not served): the bottom page margin band.
namespace DevExpress.XtraReports.UI
{
    public partial class BottomMarginBand : Band
    {
    }
}
