// Stand-in for DevExpress.XtraReports.UI.DetailReportBand (DevExpress, not served): a nested detail report printed for each row of its master report, with its own bands and data member (data source inherited from the master when not set).
namespace DevExpress.XtraReports.UI
{
    public partial class DetailReportBand : XtraReport
    {
        public int Level { get; set; }

        /// <summary>The report this detail report belongs to.</summary>
        public XtraReport MasterReport => Parent?.Report;
    }
}
