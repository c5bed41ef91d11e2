// Stand-in for DevExpress.Utils.Serializing.Helpers.XtraPropertyInfoCollection (DevExpress, not served).
using System.Collections.Generic;

namespace DevExpress.Utils.Serializing.Helpers
{
    public class XtraPropertyInfoCollection : List<XtraPropertyInfo>
    {
        public XtraPropertyInfo this[string name] => Find(p => p.Name == name);
    }
}
