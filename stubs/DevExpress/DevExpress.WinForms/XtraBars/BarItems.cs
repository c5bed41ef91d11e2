// Stand-in for DevExpress.XtraBars bar items (DevExpress WinForms, not served): each item drives the System.Windows.Forms ToolStrip items made for it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        private string caption;
        private bool enabled = true;

        internal readonly List<ToolStripItem> Links = new List<ToolStripItem>();

        public string Name { get; set; }
        public int Id { get; set; }

        public string Caption
        {
            get => caption;
            set { caption = value; Links.ForEach(l => l.Text = value); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Links.ForEach(l => l.Enabled = value); }
        }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick as a press on the item does.</summary>
        public void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));

        internal virtual ToolStripItem CreateLink(bool inMenu)
        {
            var link = inMenu ? (ToolStripItem)new ToolStripMenuItem(Caption) : new ToolStripButton(Caption);
            link.Enabled = Enabled;
            link.Click += (s, e) => PerformClick();
            Links.Add(link);
            return link;
        }
    }

    public class BarButtonItem : BarItem
    {
        private BarButtonStyle buttonStyle;

        public PopupMenu DropDownControl { get; set; }

        public BarButtonStyle ButtonStyle
        {
            get => buttonStyle;
            set
            {
                buttonStyle = value;
                foreach (var link in Links)
                {
                    if (link is ToolStripSplitButton split) split.DropDownButtonWidth = hasDropDown ? 11 : 0;
                }
            }
        }

        private bool hasDropDown => (buttonStyle == BarButtonStyle.DropDown || buttonStyle == BarButtonStyle.CheckDropDown) && DropDownControl != null;

        internal override ToolStripItem CreateLink(bool inMenu)
        {
            if (inMenu || DropDownControl == null) return base.CreateLink(inMenu);
            var split = new ToolStripSplitButton(Caption) { Enabled = Enabled, DropDownButtonWidth = hasDropDown ? 11 : 0 };
            split.ButtonClick += (s, e) => PerformClick();
            // BeginGroup is not read, so no separator goes before a link that starts a group,
            // unlike DevExpress, which draws one there.
            foreach (var info in DropDownControl.LinksPersistInfo)
            {
                split.DropDownItems.Add(info.Item.CreateLink(true));
            }
            Links.Add(split);
            return split;
        }
    }

    public class BarStaticItem : BarItem
    {
        internal override ToolStripItem CreateLink(bool inMenu)
        {
            var label = new ToolStripStatusLabel(Caption) { Enabled = Enabled };
            Links.Add(label);
            return label;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }

        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item) { BeginGroup = beginGroup; }

        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class LinksInfo : List<LinkPersistInfo> { }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { }

        public PopupMenu(IContainer container) { container?.Add(this); }

        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        public void BeginInit() { }
        public void EndInit() { }
    }
}
