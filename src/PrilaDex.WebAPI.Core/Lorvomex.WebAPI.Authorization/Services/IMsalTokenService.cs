using System.Threading.Tasks;

namespace Lorvomex.WebAPI.Authorization.Services
{
    /// <summary>
    /// Token dostępu do usług Microsoft (MSAL) dla API KSeF.
    /// </summary>
    public interface IMsalTokenService
    {
        /// <summary>
        /// Readiness flag, separate from GetTokenAsync, which reports failure by returning null.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>Zwraca token albo null, gdy nie udało się go uzyskać.</summary>
        Task<string> GetTokenAsync();
    }
}
