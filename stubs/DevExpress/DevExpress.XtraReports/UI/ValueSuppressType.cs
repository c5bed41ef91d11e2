// Stand-in for DevExpress.XtraReports.UI.ValueSuppressType (DevExpress, not served).
namespace DevExpress.XtraReports.UI
{
    public enum ValueSuppressType
    {
        Leave = 0,
        Suppress = 1,
        SuppressAndShrink = 2,
        MergeByValue = 3,
        MergeByTag = 4
    }
}
