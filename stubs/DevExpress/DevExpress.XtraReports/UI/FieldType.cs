// Stand-in for DevExpress.XtraReports.UI.FieldType (DevExpress, not served): result type of a calculated field.
namespace DevExpress.XtraReports.UI
{
    public enum FieldType
    {
        None, String, DateTime, TimeSpan, Byte, Int16, Int32, Float, Double, Decimal, Boolean, Guid, Int64
    }
}
