// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.DAL.IConfiguredDatabaseInfo.
namespace Lorvomex.Common.DAL
{
    public interface IConfiguredDatabaseInfo
    {
        string ServerName { get; }
        string DatabaseName { get; }
    }
}
