// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Application.FCommonServer (platform sessions).
using System;
using System.Collections.Concurrent;
using Lorvomex.Common.Defs;

namespace Lorvomex.Common.Application
{
    public static class FCommonServer
    {
        private static readonly ConcurrentDictionary<string, string> Sessions = new ConcurrentDictionary<string, string>();

        public static IResult OpenSession(string sessionId, bool exclusive, bool administrative, out string ownerTag)
        {
            ownerTag = null;
            if (string.IsNullOrEmpty(sessionId))
                return CResult.Error("Nie podano identyfikatora sesji.");
            var tag = Guid.NewGuid().ToString("N");
            if (!Sessions.TryAdd(sessionId, tag))
                return CResult.Error($"Sesja '{sessionId}' jest już otwarta.");
            ownerTag = tag;
            return CResult.Ok();
        }

        public static IResult CloseSession(string sessionId, string ownerTag)
        {
            if (!Sessions.TryGetValue(sessionId ?? string.Empty, out var tag) || tag != ownerTag)
                return CResult.Error($"Sesja '{sessionId}' nie jest otwarta przez tego właściciela.");
            Sessions.TryRemove(sessionId, out _);
            return CResult.Ok();
        }

        internal static bool IsOpen(string sessionId) => Sessions.ContainsKey(sessionId ?? string.Empty);
    }
}
