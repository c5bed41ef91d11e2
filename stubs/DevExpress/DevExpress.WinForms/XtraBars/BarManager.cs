// Stand-in for DevExpress.XtraBars.BarManager, Bar and BarDockControl (DevExpress WinForms, not served): each bar becomes a ToolStrip (a StatusStrip for the status bar) inside its dock control.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();

        /// <summary>The ToolStrip that shows the bar.</summary>
        public ToolStrip Strip { get; internal set; }
    }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }

    public class Bars : List<Bar> { }

    public class BarItems : List<BarItem> { }

    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        public BarManager() { }

        public BarManager(IContainer container) { container?.Add(this); }

        public Bars Bars { get; } = new Bars();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public BarItems Items { get; } = new BarItems();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        public void BeginInit() { }

        public void EndInit()
        {
            // DockRow and DockCol are not read, so bars enter their dock control in list order,
            // while DevExpress arranges them by row and column.
            foreach (var bar in Bars)
            {
                if (bar.Strip != null) continue;
                var strip = bar == StatusBar ? new StatusStrip() : new ToolStrip();
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Font = Control.DefaultFont;
                strip.Dock = DockStyle.Fill;
                strip.Text = bar.Text;
                foreach (var info in bar.LinksPersistInfo)
                {
                    strip.Items.Add(info.Item.CreateLink(false));
                }
                bar.Strip = strip;

                var dock = findDock(bar.DockStyle);
                if (dock != null)
                {
                    dock.Controls.Add(strip);
                    dock.Height = strip.PreferredSize.Height;
                }
                else
                {
                    // With no matching dock control, a Left or Right bar is docked at the top of
                    // Form instead of at its side.
                    strip.Dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;
                    Form?.Controls.Add(strip);
                }
            }
        }

        private BarDockControl findDock(BarDockStyle style)
        {
            var wanted = style == BarDockStyle.Bottom ? DockStyle.Bottom
                : style == BarDockStyle.Left ? DockStyle.Left
                : style == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
            return DockControls.Find(d => d.Dock == wanted);
        }
    }
}
