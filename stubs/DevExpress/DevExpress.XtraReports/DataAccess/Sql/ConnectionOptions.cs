// Stand-in for DevExpress.DataAccess.Sql.ConnectionOptions (DevExpress, not served).
namespace DevExpress.DataAccess.Sql
{
    public class ConnectionOptions
    {
        public int? DbCommandTimeout { get; set; }
        public bool CloseConnection { get; set; } = true;
    }
}
