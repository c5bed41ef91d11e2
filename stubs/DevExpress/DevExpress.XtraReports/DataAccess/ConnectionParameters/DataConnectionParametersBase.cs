// Stand-in for DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase (DevExpress, not served).
namespace DevExpress.DataAccess.ConnectionParameters
{
    public abstract class DataConnectionParametersBase
    {
        /// <summary>Connection string for the ADO.NET provider.</summary>
        public abstract string GetConnectionString();
    }
}
