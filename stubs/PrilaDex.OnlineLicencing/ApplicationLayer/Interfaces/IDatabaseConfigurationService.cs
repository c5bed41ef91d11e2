// Stand-in for PrilaDex.OnlineLicencing (licensing library): licensing configuration kept in a database.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IDatabaseConfigurationService
    {
        void ClearConfigurationValue(string key);
        T GetInitialConfigurationValue<T>(string key);
        void SetConfigurationValue<T>(string key, T value);
    }
}
