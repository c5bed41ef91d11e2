// Stand-in for DevExpress.XtraReports.UI.ReportFooterBand (DevExpress, not served): the band printed once at the report end.
namespace DevExpress.XtraReports.UI
{
    public partial class ReportFooterBand : Band
    {
    }
}
