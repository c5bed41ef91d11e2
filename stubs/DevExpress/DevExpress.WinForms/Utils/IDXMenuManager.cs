// Stand-in for DevExpress.Utils.Menu.IDXMenuManager (DevExpress WinForms, not served).
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager { }
}
