/*
 * Reports whether optional product features are present in the database by running one
 * parameterless stored procedure per feature through the SQL helper. A feature is available only
 * when the procedure's integer result is exactly 1; any other result means it is not. Each call
 * queries the database again.
 */
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Interface.Common.Interfaces;

namespace PrilaDex.WebAPI.Module.Common.Services
{
    /// <summary>
    /// Dostępność funkcji zależnych od wersji bazy programu Handel (procedury zwracają 1, gdy funkcja jest dostępna).
    /// </summary>
    public partial class FeatureAvailabilityService : IFeatureAvailabilityService
    {
        private readonly ISQLHelper sqlHelper;

        public FeatureAvailabilityService(ISQLHelper sqlHelper)
        {
            this.sqlHelper = sqlHelper;
        }

        public bool CheckProductBarcodesFeatureAvailability() => sqlHelper.ExecuteSPInt("dbo.essp_WS_Products_CheckProductBarcodesExists") == 1;

        public bool CheckProductAdditionalUnitsAvailability() => sqlHelper.ExecuteSPInt("dbo.essp_WS_Products_CheckProductAdditionalUnitsExists") == 1;

        public bool CheckProductLogisticFieldFeatureAvailability() => sqlHelper.ExecuteSPInt("dbo.essp_WS_Products_CheckProductLogisticFieldsExists") == 1;
    }
}
