// Stand-in for DevExpress.XtraEditors.CheckEdit (DevExpress WinForms, not served): a System.Windows.Forms CheckBox.
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : System.Windows.Forms.CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit { OwnerEdit = this };
            AutoSize = true;
        }

        public RepositoryItemCheckEdit Properties { get; }

        public IDXMenuManager MenuManager { get; set; }

        public object EditValue
        {
            get => Checked;
            // Only a boxed true checks the box here, and the getter always returns a bool; the
            // DevExpress CheckEdit maps values through ValueChecked and ValueUnchecked instead.
            set => Checked = value is bool b && b;
        }

        public bool ReadOnly
        {
            get => !AutoCheck;
            set => AutoCheck = !value;
        }
    }
}
