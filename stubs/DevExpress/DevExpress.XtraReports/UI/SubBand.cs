// Stand-in for DevExpress.XtraReports.UI.SubBand (DevExpress, not served): a band printed right after its owner band.
namespace DevExpress.XtraReports.UI
{
    public partial class SubBand : Band
    {
    }
}
