// Stand-in for PrilaDex.OnlineLicencing (licensing library): ApplicationModeProvider (only registered by the project); the application works online.
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class ApplicationModeProvider : IApplicationModeProvider
    {
        public bool IsOfflineMode => false;
    }
}
