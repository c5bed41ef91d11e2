// Stand-in for DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters (DevExpress, not served): SQL Server connection settings.
using System.Data.SqlClient;

namespace DevExpress.DataAccess.ConnectionParameters
{
    public class MsSqlConnectionParameters : DataConnectionParametersBase
    {
        public MsSqlConnectionParameters() { }

        public MsSqlConnectionParameters(string serverName, string databaseName, string userName, string password, MsSqlAuthorizationType authorizationType)
        {
            ServerName = serverName;
            DatabaseName = databaseName;
            UserName = userName;
            Password = password;
            AuthorizationType = authorizationType;
        }

        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public MsSqlAuthorizationType AuthorizationType { get; set; }

        public override string GetConnectionString()
        {
            var builder = new SqlConnectionStringBuilder { DataSource = ServerName, InitialCatalog = DatabaseName };
            if (AuthorizationType == MsSqlAuthorizationType.Windows)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = UserName;
                builder.Password = Password;
            }
            return builder.ConnectionString;
        }
    }
}
