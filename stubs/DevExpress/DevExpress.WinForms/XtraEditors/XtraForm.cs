// Stand-in for DevExpress.XtraEditors.XtraForm and XtraUserControl (DevExpress WinForms, not served): a System.Windows.Forms Form / UserControl.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form form;

        internal FormIconOptions(Form form) { this.form = form; }

        public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
        /// <summary>
        /// Image is only stored and never becomes the form's icon, unlike DevExpress
        /// IconOptions.Image.
        /// </summary>
        public Image Image { get; set; }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class XtraUserControl : UserControl
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
