// Stand-in for DevExpress.XtraReports.UI.ProcessHiddenCellMode (DevExpress, not served).
namespace DevExpress.XtraReports.UI
{
    public enum ProcessHiddenCellMode
    {
        LeaveEmptySpace = 0,
        StretchPreviousCell = 1,
        StretchNextCell = 2,
        ResizeCellsEqually = 3,
        ResizeCellsProportionally = 4,
        DecreaseTableWidth = 5
    }
}
