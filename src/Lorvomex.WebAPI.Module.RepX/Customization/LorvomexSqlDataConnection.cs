/*
 * A SqlDataConnection that also implements INamedItem explicitly, mapping its Name to the base
 * connection name; CustomReportDataSourceService finds the default connection by this type.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Sql;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
	internal class LorvomexSqlDataConnection : SqlDataConnection, INamedItem
	{
		string INamedItem.Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		public LorvomexSqlDataConnection(string name, DataConnectionParametersBase connectionParameters) : base(name, connectionParameters)
		{
		}
	}
}
