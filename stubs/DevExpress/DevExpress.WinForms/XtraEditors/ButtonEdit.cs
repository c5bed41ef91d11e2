// Stand-in for DevExpress.XtraEditors.ButtonEdit (DevExpress WinForms, not served): a System.Windows.Forms TextBox holding an edit value.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : System.Windows.Forms.TextBox
    {
        private object editValue;

        public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }

        public ButtonEdit(RepositoryItemButtonEdit properties) { Properties = properties; }

        public RepositoryItemButtonEdit Properties { get; }

        public object EditValue
        {
            get => editValue;
            set { editValue = value; Text = value?.ToString() ?? string.Empty; }
        }
    }
}
