// Stand-in for DevExpress.XtraReports.UI.XRControl (DevExpress, not served): base of report controls; keeps properties, raises BeforePrint when printed.
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControl : Component
    {
        public XRControl()
        {
            Controls = new XRControlCollection(this);
        }

        public string Name { get; set; }
        public virtual string Text { get; set; } = string.Empty;
        public string TextFormatString { get; set; }
        public bool Visible { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool KeepTogether { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public float WidthF { get => SizeF.Width; set => SizeF = new SizeF(value, SizeF.Height); }
        public virtual float HeightF { get => SizeF.Height; set => SizeF = new SizeF(SizeF.Width, value); }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; } = 1F;
        public Color BorderColor { get; set; } = Color.Black;
        public DXFont Font { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
        public Color BackColor { get; set; } = Color.Transparent;
        public Color ForeColor { get; set; } = Color.Black;
        public object Tag { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRControlCollection Controls { get; }
        public ExpressionBindingCollection ExpressionBindings { get; } = new ExpressionBindingCollection();
        public XRControl Parent { get; internal set; }

        /// <summary>The report the control prints in (the nearest report up the parent chain).</summary>
        public XtraReport Report
        {
            get
            {
                XRControl control = this;
                while (control != null && !(control is XtraReport))
                {
                    control = control.Parent;
                }
                return (XtraReport)control;
            }
        }

        public event BeforePrintEventHandler BeforePrint;

        /// <summary>Raises BeforePrint; returns false when a handler cancelled printing.</summary>
        protected internal virtual bool OnBeforePrint()
        {
            CancelEventArgs e = new CancelEventArgs();
            BeforePrint?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>The font in effect: own font, else the parent's.</summary>
        internal DXFont EffectiveFont
        {
            get
            {
                for (XRControl control = this; control != null; control = control.Parent)
                {
                    if (control.Font != null) return control.Font;
                }
                return null;
            }
        }
    }
}
