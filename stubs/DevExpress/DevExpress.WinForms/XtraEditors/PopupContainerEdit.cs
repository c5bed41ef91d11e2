// Stand-in for DevExpress.XtraEditors.PopupContainerEdit (DevExpress WinForms, not served): shows Properties.PopupControl in a small tool window.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupContainerEdit : Control
    {
        private Form popupForm;

        public RepositoryItemPopupContainerEdit Properties { get; } = new RepositoryItemPopupContainerEdit();

        public void ShowPopup()
        {
            var popupControl = Properties.PopupControl;
            if (popupControl == null) return;
            if (popupForm == null || popupForm.IsDisposed)
            {
                popupForm = new Form
                {
                    FormBorderStyle = FormBorderStyle.FixedToolWindow,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.Manual,
                    ClientSize = popupControl.Size.IsEmpty ? new Size(200, 120) : popupControl.Size,
                    Text = string.Empty
                };
                popupControl.Dock = DockStyle.Fill;
                popupForm.Controls.Add(popupControl);
                popupForm.FormClosing += (s, e) =>
                {
                    if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; popupForm.Hide(); }
                };
            }
            // The popup opens at the mouse pointer in a separate tool window, not below the editor
            // as in DevExpress; a user close only hides it for reuse.
            popupForm.Location = Cursor.Position;
            var owner = FindForm() ?? Form.ActiveForm;
            if (owner != null && popupForm.Owner == null && owner != popupForm) popupForm.Owner = owner;
            popupForm.Show();
            popupForm.BringToFront();
        }

        public void ClosePopup() => popupForm?.Hide();

        protected override void Dispose(bool disposing)
        {
            if (disposing) popupForm?.Dispose();
            base.Dispose(disposing);
        }
    }
}
