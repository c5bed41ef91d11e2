// Stand-in for DevExpress.XtraGrid.Views.Layout.LayoutView (DevExpress WinForms, not served): shown as a plain grid.
namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutView : DevExpress.XtraGrid.Views.Grid.GridView { }
}
