// Stand-in for Lorvomex.WebAPI.Authorization's MSAL token service: no Microsoft sign-in is configured here, so the
// service stays uninitialised and gives no token (MsalTokenRenewalJob then does nothing, as the job is written).
namespace Lorvomex.WebAPI.Authorization.Services
{
    using System.Threading.Tasks;

    public class MsalTokenService : IMsalTokenService
    {
        public bool IsInitialized => false;

        public Task<string> GetTokenAsync() => Task.FromResult<string>(null);
    }
}
