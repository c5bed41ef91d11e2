namespace PrilaDex.WebAPI.Interface.Common.Interfaces
{
    /// <summary>
    /// Dostępność funkcji zależnych od wersji bazy programu Handel.
    /// </summary>
    public interface IFeatureAvailabilityService
    {
        bool CheckProductBarcodesFeatureAvailability();
        bool CheckProductAdditionalUnitsAvailability();
        bool CheckProductLogisticFieldFeatureAvailability();
    }
}
