// Stand-in for DevExpress.Utils.Serializing.XtraItemEventArgs (DevExpress, not served): a collection item met while reading a layout.
using System;
using DevExpress.Utils.Serializing.Helpers;

namespace DevExpress.Utils.Serializing
{
    public class XtraItemEventArgs : EventArgs
    {
        public XtraItemEventArgs(object owner, object collection, XtraPropertyInfo item, int index = 0)
        {
            Owner = owner;
            Collection = collection;
            Item = item;
            Index = index;
        }

        public object Owner { get; }
        public object Collection { get; }
        public XtraPropertyInfo Item { get; }
        public int Index { get; }
    }
}
