// Stand-in for DevExpress.Utils.Serializing.Helpers.XtraPropertyInfo (DevExpress, not served): one serialized property (an XML element or attribute of a layout) with its children.
namespace DevExpress.Utils.Serializing.Helpers
{
    public class XtraPropertyInfo
    {
        public XtraPropertyInfo(string name, object value = null)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
        public XtraPropertyInfoCollection ChildProperties { get; } = new XtraPropertyInfoCollection();
    }
}
