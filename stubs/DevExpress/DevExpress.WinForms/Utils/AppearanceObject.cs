// Stand-in for DevExpress.Utils.AppearanceObject (DevExpress WinForms, not served): colours, font and text options of a control part.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private Font font;

        public event EventHandler Changed;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Font Font { get => font; set { font = value; Options.UseFont = true; OnChanged(); } }

        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>
    /// Holds only the alignments; the DevExpress TextOptions also has WordWrap and Trimming.
    /// </summary>
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    /// <summary>
    /// Holds only FormatString; the DevExpress FormatInfo also has FormatType.
    /// </summary>
    public class FormatInfo
    {
        public string FormatString { get; set; }
    }
}
