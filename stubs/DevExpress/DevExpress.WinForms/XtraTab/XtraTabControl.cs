// Stand-in for DevExpress.XtraTab.XtraTabControl / XtraTabPage (DevExpress WinForms, not served): a System.Windows.Forms TabControl whose pages can be hidden.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;

        internal XtraTabControl Owner { get; set; }

        public bool PageVisible
        {
            get => pageVisible;
            set { pageVisible = value; Owner?.UpdateVisiblePages(); }
        }

        public string Tooltip
        {
            get => ToolTipText;
            set => ToolTipText = value;
        }
    }

    /// <summary>
    /// Only Add and AddRange change this list here; the DevExpress collection can also remove and
    /// insert pages.
    /// </summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl owner;
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public int Count => pages.Count;

        public XtraTabPage this[int index] => pages[index];

        public void Add(XtraTabPage page) => AddRange(new[] { page });

        public void AddRange(XtraTabPage[] newPages)
        {
            foreach (var page in newPages)
            {
                page.Owner = owner;
                pages.Add(page);
            }
            owner.UpdateVisiblePages();
        }

        public IEnumerator<XtraTabPage> GetEnumerator() => pages.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            ShowToolTips = true;
        }

        public new XtraTabPageCollection TabPages { get; }

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set { if (value != null && base.TabPages.Contains(value)) SelectedTab = value; }
        }

        /// <summary>
        /// Hidden pages are taken out of the WinForms TabPages and shown pages re-added in list
        /// order, since a TabControl cannot hide a tab.
        /// </summary>
        internal void UpdateVisiblePages()
        {
            var selected = SelectedTab;
            SuspendLayout();
            base.TabPages.Clear();
            foreach (var page in TabPages)
            {
                if (page.PageVisible) base.TabPages.Add(page);
            }
            if (selected != null && base.TabPages.Contains(selected)) SelectedTab = selected;
            ResumeLayout();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
