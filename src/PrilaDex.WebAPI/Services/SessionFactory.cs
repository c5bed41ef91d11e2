/*
 * Reads the current user's session from the principal set on the calling thread.
 */
using PrilaDex.WebAPI.Authorization;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Exceptions;
using System;
using System.Threading;

namespace PrilaDex.WebAPI.Services
{
    public class SessionFactory : ISessionFactory
    {
        public Guid GetCurrentSessionGuid()
        {
            // Throws SessionNotFoundException when the thread's principal is missing or is not a
            // Principial.
            if (!(Thread.CurrentPrincipal is Principial principial))
                throw new SessionNotFoundException($"Brak otwartej sesji użytkownika");

            return principial.Session.ObjectGuid;
        }

        public bool TryGetCurrentSession(out Session session)
        {
            if (!(Thread.CurrentPrincipal is Principial principial))
            {
                session = null;
                return false;
            }
            session = principial.Session;
            // Returns false both when no Principial is set and when it holds no session, with
            // session null in each case.
            return session != null;
        }
    }
}
