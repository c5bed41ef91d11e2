// Stand-in for PrilaDex.OnlineLicencing (licensing library): reader of the licensing configuration kept in a database.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IDatabaseConfigurationReader
    {
        T GetConfigurationValue<T>(string key);
    }
}
