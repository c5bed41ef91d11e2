/*
 * Opens a session for a device. The request needs an Authorization header with the scheme
 * Application and a GUID that belongs to an application user of the running module. The header is
 * parsed first, then the GUID is looked up through the application information provider, and only
 * then does the session manager create the session. The new session GUID is returned as 200 OK. A
 * failure in either of the first two steps gives 401 with a message.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.Interface.Attributes;
using Swashbuckle.Swagger.Annotations;

namespace PrilaDex.WebAPI.Controllers
{
    /// <summary>
    /// Otwieranie sesji: nagłówek "Authorization: Application {ApplicationGUID}" użytkownika aplikacji z WebAPI.config.
    /// </summary>
    [ExceptionLogHandling]
    [ApiVersion(2025.1)]
    [ApiVersion(2025.2)]
    [ApiVersion(2026.0)]
    [ControllerName("Sessions")]
    public class SessionsController : ApiController
    {
        /// <summary>
        /// The scheme is compared case-insensitively, so "application" and "APPLICATION" also pass.
        /// </summary>
        private const string ApplicationScheme = "Application";

        private readonly ISessionManager _sessionManager;
        private readonly IApplicationInformationProvider _applicationInformationProvider;

        public SessionsController(ISessionManager sessionManager, IApplicationInformationProvider applicationInformationProvider)
        {
            _sessionManager = sessionManager;
            _applicationInformationProvider = applicationInformationProvider;
        }

        #region OpenNewSession

        [HttpGet]
        [WebApiRoute(customName: "OpenNewSession")]
        [WebApiRoute("OpenNewSession", true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(Guid))]
        [SwaggerResponse(HttpStatusCode.Unauthorized)]
        public IHttpActionResult OpenNewSession(string deviceName)
        {
            var authorization = Request.Headers.Authorization;
            // A missing header, another scheme, or a parameter that is not a GUID all give the
            // same 401. For example, "Application 123" fails TryParse.
            if (authorization == null
                || !string.Equals(authorization.Scheme, ApplicationScheme, StringComparison.OrdinalIgnoreCase)
                || !Guid.TryParse(authorization.Parameter, out var appGuid))
            {
                return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, "Brak nagłówka Authorization z identyfikatorem aplikacji (Application {guid})."));
            }

            // A null list from the provider counts as no match: ?.Any gives null, which is not
            // true, so the request is rejected.
            if (_applicationInformationProvider.AppsInfo()?.Any(x => x.AppGuid == appGuid) != true)
            {
                return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, $"Aplikacja {appGuid} nie jest zdefiniowana w konfiguracji WebAPI."));
            }

            // deviceName comes from the query string and is passed on as received, null included.
            var sessionGuid = _sessionManager.NewSession(deviceName, appGuid);
            return Ok(sessionGuid);
        }

        #endregion // OpenNewSession
    }
}
