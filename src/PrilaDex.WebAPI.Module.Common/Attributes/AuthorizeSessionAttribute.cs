/*
 * Authorization filter that lets a request through only when its Authorization header carries the
 * Session scheme and the GUID of a session that the ISessionManager reports as active. Any failure
 * sets a 401 response, which ends the request before the action runs. On success it wraps the
 * session in a Principial and makes it both the thread principal and the request principal.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using PrilaDex.WebAPI.Authorization;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;

namespace PrilaDex.WebAPI.Attributes
{
    /// <summary>
    /// Wymaga nagłówka "Authorization: Session {guid}" z aktywną sesją (ISessionManager); ustawia Principial bieżącego wątku.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AuthorizeSessionAttribute : AuthorizationFilterAttribute
    {
        public const string SessionScheme = "Session";

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var request = actionContext.Request;
            var authorization = request.Headers.Authorization;
            // The scheme is compared case-insensitively, so "session" passes, while "Bearer" or a
            // parameter that is not a GUID fails here.
            if (authorization == null
                || !string.Equals(authorization.Scheme, SessionScheme, StringComparison.OrdinalIgnoreCase)
                || !Guid.TryParse(authorization.Parameter, out var sessionGuid))
            {
                actionContext.Response = request.CreateErrorResponse(HttpStatusCode.Unauthorized, "Brak nagłówka Authorization z identyfikatorem sesji (Session {guid}).");
                return;
            }

            var sessionManager = (ISessionManager)request.GetDependencyScope().GetService(typeof(ISessionManager));
            // A manager missing from the dependency scope is treated like an inactive session, so
            // the client gets 401 instead of an exception.
            if (sessionManager == null || !sessionManager.IsActiveSession(sessionGuid))
            {
                actionContext.Response = request.CreateErrorResponse(HttpStatusCode.Unauthorized, $"Sesja {sessionGuid} nie istnieje lub wygasła.");
                return;
            }

            var principial = new Principial(sessionManager.GetSession(sessionGuid));
            Thread.CurrentPrincipal = principial;
            actionContext.RequestContext.Principal = principial;
        }
    }
}
