// Stand-in for DevExpress.Utils.ToolTipController (DevExpress WinForms, not served): a System.Windows.Forms.ToolTip.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public void SetTitle(Control control, string title) => toolTip.SetToolTip(control, title);

        public void SetToolTip(Control control, string text) => toolTip.SetToolTip(control, text);

        /// <summary>Shared tooltip for the controls' own ToolTip properties.</summary>
        internal static ToolTip Shared { get; } = new ToolTip();

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
