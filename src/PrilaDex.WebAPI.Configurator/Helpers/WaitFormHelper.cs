using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.WebAPI.Configurator.Helpers
{
    /// <summary>
    /// Okno "Proszę czekać" na czas długich operacji (uruchamianie, zatrzymywanie usługi)
    /// </summary>
    public class WaitFormHelper
    {
        private Form waitForm;

        /// <summary>
        /// Only one wait form exists at a time; calling again while it is shown does nothing.
        /// </summary>
        public void ShowWaitForm()
        {
            if (waitForm != null && !waitForm.IsDisposed)
            {
                return;
            }
            waitForm = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ControlBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(240, 60),
                TopMost = true,
                Text = "WebAPI"
            };
            waitForm.Controls.Add(new Label { Text = "Proszę czekać...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            waitForm.Show();
            // Refresh paints the form at once, because the calling thread is about to be busy and
            // will not process paint messages.
            waitForm.Refresh();
        }

        public void CloseWaitForm()
        {
            // A local copy keeps the check and the close on the same instance.
            var form = waitForm;
            if (form == null || form.IsDisposed)
            {
                return;
            }
            // Closing may be requested from a worker thread; the call is sent back to the form's
            // thread and runs this method again there.
            if (form.InvokeRequired)
            {
                form.Invoke(new MethodInvoker(CloseWaitForm));
                return;
            }
            form.Close();
            form.Dispose();
            // Cleared so that the next ShowWaitForm creates a new form.
            waitForm = null;
        }
    }
}
