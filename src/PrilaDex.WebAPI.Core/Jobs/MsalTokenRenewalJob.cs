/*
 * Periodic job that refreshes a token through the MSAL token service. It logs each success, but
 * logs failures only after a token has once been obtained.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Core.Interfaces;
using Lorvomex.WebAPI.Authorization.Services;

namespace PrilaDex.WebAPI.Core.Jobs
{
    /// <summary>
    /// Zadanie odświeżające kod dostępu do usług Microsoft - dla API KSeF.
    /// </summary>
    public class MsalTokenRenewalJob : IJob
    {
        private readonly IMsalTokenService _msalTokenService;
        private readonly ILogger _logger;
        /// <summary>
        /// Stays false until the first successful refresh and is never reset afterwards, so
        /// failures before any success go unlogged.
        /// </summary>
        private bool _isTokenPreviouslySuccessfullyObtained = false;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="msalTokenService"></param>
        public MsalTokenRenewalJob(IMsalTokenService msalTokenService, ILogger logger)
        {
            _msalTokenService = msalTokenService;
            _logger = logger;
        }

        /// <inheritdoc/>
        public async Task Execute(CancellationToken token)
        {
            // Usługa jest nieaktywna.
            if (!_msalTokenService.IsInitialized)
                return;

            // A null token counts as a failure, and the early return leaves the flag unchanged.
            if (await _msalTokenService.GetTokenAsync() == null)
            {
                if (_isTokenPreviouslySuccessfullyObtained)
                {
                    _logger.LogError("Błąd odświeżania tokenu dostępu do usługi KSeF.");
                }
                return;
            }

            _isTokenPreviouslySuccessfullyObtained = true;
            // This is logged on every successful run, not only the first.
            _logger.LogInformation("Token dostępu do usługi KSeF został poprawnie odświeżony.");
        }
    }
}
