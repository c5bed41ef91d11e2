// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Application.FApplication (application instance).
using Lorvomex.Common.Defs;

namespace Lorvomex.Common.Application
{
    public static class FApplication
    {
        public static IResult EnterInstance(string clientId, string sessionId, string instanceName)
        {
            if (!FCommonServer.IsOpen(sessionId))
                return CResult.Error($"Sesja '{sessionId}' nie jest otwarta.");
            FModules.CompleteModulesList();
            return CResult.Ok();
        }

        public static void ExitInstance()
        {
            FModules.LoadedModules.Clear();
        }
    }
}
