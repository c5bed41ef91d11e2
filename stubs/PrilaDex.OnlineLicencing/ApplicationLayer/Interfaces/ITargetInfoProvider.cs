// Stand-in for PrilaDex.OnlineLicencing (licensing library): licence target identity.
using PrilaDex.OnlineLicencing.Interfaces.Entities;

namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ITargetInfoProvider
    {
        TargetInfo GetTargetInfo();
        void SetTargetInfo(TargetInfo targetInfo);
    }
}
