// Stand-in for PrilaDex.OnlineLicencing (licensing library): TargetInfoProvider (resolved with LicenceService, which does not use it).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Entities;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class TargetInfoProvider : ITargetInfoProvider
    {
        private TargetInfo _targetInfo;

        public TargetInfo GetTargetInfo() => _targetInfo;

        public void SetTargetInfo(TargetInfo targetInfo) => _targetInfo = targetInfo;
    }
}
