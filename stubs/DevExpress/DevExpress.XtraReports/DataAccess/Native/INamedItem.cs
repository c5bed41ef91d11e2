// Stand-in for DevExpress.DataAccess.Native.INamedItem (DevExpress, not served).
namespace DevExpress.DataAccess.Native
{
    public interface INamedItem
    {
        string Name { get; set; }
    }
}
