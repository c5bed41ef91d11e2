// Stand-in for DevExpress.XtraReports.UI.GetValueEventHandler (DevExpress, not served).
namespace DevExpress.XtraReports.UI
{
    public delegate void GetValueEventHandler(object sender, GetValueEventArgs e);
}
