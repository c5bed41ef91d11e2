// Stand-in for DevExpress.DataAccess.Wizard.Model.IDataConnection (DevExpress, not served).
namespace DevExpress.DataAccess.Wizard.Model
{
    public interface IDataConnection
    {
        string Name { get; }
    }
}
