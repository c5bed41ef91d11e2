// Stand-in for DevExpress.Data.IDisplayNameProvider (DevExpress, designer-only, not served).
namespace DevExpress.Data
{
    public interface IDisplayNameProvider
    {
        string GetDataSourceDisplayName();
        string GetFieldDisplayName(string[] fieldAccessors);
    }
}
