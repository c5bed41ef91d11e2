// Stand-in for DevExpress.DataAccess.Sql.SqlDataConnection (DevExpress, not served): a named connection with its parameters.
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Wizard.Model;

namespace DevExpress.DataAccess.Sql
{
    public class SqlDataConnection : IDataConnection
    {
        public SqlDataConnection() { }

        public SqlDataConnection(string name, DataConnectionParametersBase connectionParameters)
        {
            Name = name;
            ConnectionParameters = connectionParameters;
        }

        public string Name { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
    }
}
