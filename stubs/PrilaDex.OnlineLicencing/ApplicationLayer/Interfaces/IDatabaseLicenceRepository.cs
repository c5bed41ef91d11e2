// Stand-in for PrilaDex.OnlineLicencing (licensing library): licence repository kept in a database.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IDatabaseLicenceRepository
    {
    }
}
