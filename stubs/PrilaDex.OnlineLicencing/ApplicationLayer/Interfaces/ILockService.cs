// Stand-in for PrilaDex.OnlineLicencing (licensing library): counted resource locks.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILockService
    {
        bool LockResource(string resourceId, int limit);
        bool UnlockResource(string resourceId, int limit);
    }
}
