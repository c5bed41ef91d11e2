// Stand-in for DevExpress.XtraEditors.DXErrorProvider (DevExpress WinForms, not served): a System.Windows.Forms ErrorProvider.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : System.Windows.Forms.ErrorProvider { }
}
