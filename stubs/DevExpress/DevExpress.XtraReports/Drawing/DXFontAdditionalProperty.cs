// Stand-in for DevExpress.Drawing.DXFontAdditionalProperty (DevExpress, not served): a named font option (e.g. GdiCharSet).
namespace DevExpress.Drawing
{
    public partial class DXFontAdditionalProperty
    {
        public DXFontAdditionalProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }
}
