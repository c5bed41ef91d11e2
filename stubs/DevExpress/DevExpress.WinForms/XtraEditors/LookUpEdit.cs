// Stand-in for DevExpress.XtraEditors.LookUpEdit (DevExpress WinForms, not served): a drop-down System.Windows.Forms ComboBox over Properties.DataSource.
using System.Collections;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : System.Windows.Forms.ComboBox
    {
        public LookUpEdit()
        {
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            Properties.DataSourceChanged += (s, e) => fillItems();
        }

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();

        public IDXMenuManager MenuManager { get; set; }

        public object EditValue
        {
            // EditValue is the whole row object, not its ValueMember field as in DevExpress;
            // ValueMember and DisplayMember are not read.
            get => SelectedItem;
            set
            {
                SelectedIndex = -1;
                if (value != null && Items.Contains(value)) SelectedItem = value;
            }
        }

        private void fillItems()
        {
            Items.Clear();
            if (Properties.DataSource is IEnumerable items)
            {
                foreach (var item in items) Items.Add(item);
            }
        }
    }
}
