// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress WinForms, not served): a System.Windows.Forms Label.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            TextAlign = ContentAlignment.MiddleLeft;
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
                if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
                if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            // Vertical only turns AutoSize off here, while DevExpress wraps the text and sizes the
            // height to it.
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
    }
}
