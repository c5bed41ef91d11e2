// Stand-in for DevExpress.XtraReports.UI.DetailBand (DevExpress, not served): the detail band, printed once per data row.
namespace DevExpress.XtraReports.UI
{
    public partial class DetailBand : Band
    {
        public bool KeepTogetherWithDetailReports { get; set; }

    }
}
