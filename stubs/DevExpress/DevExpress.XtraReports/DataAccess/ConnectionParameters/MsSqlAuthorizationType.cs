// Stand-in for DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType (DevExpress, not served).
namespace DevExpress.DataAccess.ConnectionParameters
{
    public enum MsSqlAuthorizationType
    {
        Windows,
        SqlServer
    }
}
