/*
 * Refreshes a session's idle timeout whenever a Web API request carries a session id in its
 * Authorization header, then always passes the request on unchanged.
 */
using PrilaDex.WebAPI.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Middleware
{
    internal class SessionCheckActivityHandler : DelegatingHandler
    {
        private readonly ISessionIdleManager _sessionChecker;
        private const string SessionHeader = "Authorization";

        public SessionCheckActivityHandler(ISessionIdleManager sessionChecker)
        {
            _sessionChecker = sessionChecker;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.Headers.TryGetValues(SessionHeader, out IEnumerable<string> values))
            {
                // Drops the first seven characters and parses the rest as a Guid, which tolerates
                // surrounding whitespace, so "Session 3f2504e0-4f89-11d3-9a0c-0305e82c3301"
                // parses. Values of seven characters or fewer, or a remainder that is not a Guid,
                // skip the refresh.
                if (values.FirstOrDefault() is { Length: > 7 } header && Guid.TryParse(header.Remove(0, "Session".Length), out var sessionId))
                {
                    _sessionChecker.RefreshSessionLifetime(sessionId);
                }
            }
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
