// Stand-in for DevExpress.XtraReports.UI.ReportHeaderBand (DevExpress, not served): the band printed once at the report start.
namespace DevExpress.XtraReports.UI
{
    public partial class ReportHeaderBand : Band
    {
    }
}
