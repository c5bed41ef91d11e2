// Stand-in for DevExpress.XtraBars enumerations and click event (DevExpress WinForms, not served).
using System;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }

    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    [Flags]
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
