/*
 * Prepares a CustomReport's data source and creates a default data source object.
 */
namespace Lorvomex.WebAPI.Module.RepX.Customization
{
    public interface ICustomReportDataSourceService
    {
        void Prepare(CustomReport report);
        object CreateDefaultDataSouce();
    }
}
