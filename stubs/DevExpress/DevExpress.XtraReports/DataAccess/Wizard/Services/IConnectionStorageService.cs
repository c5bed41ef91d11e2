// Stand-in for DevExpress.DataAccess.Wizard.Services.IConnectionStorageService (DevExpress, not served): named connections a report's SqlDataSource can use.
using System.Collections.Generic;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Model;

namespace DevExpress.DataAccess.Wizard.Services
{
    public interface IConnectionStorageService
    {
        bool CanSaveConnection { get; }
        bool Contains(string connectionName);
        IEnumerable<SqlDataConnection> GetConnections();
        void SaveConnection(string connectionName, IDataConnection connection, bool saveCredentials);
    }
}
