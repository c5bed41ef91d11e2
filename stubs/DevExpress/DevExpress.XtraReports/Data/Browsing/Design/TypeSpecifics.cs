// Stand-in for DevExpress.Data.Browsing.Design.TypeSpecifics (DevExpress, designer-only, not served).
namespace DevExpress.Data.Browsing.Design
{
    public enum TypeSpecifics
    {
        None, List, Array, String, Integer, Float, DateTime, DateTimeOffset, Boolean, Guid, Default
    }
}
