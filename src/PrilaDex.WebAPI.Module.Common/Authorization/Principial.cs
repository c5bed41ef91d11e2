using System.Security.Principal;
using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Authorization
{
    /// <summary>
    /// Tożsamość żądania z otwartą sesją WebAPI (nagłówek "Authorization: Session {guid}").
    /// </summary>
    public class Principial : IPrincipal
    {
        public Principial(Session session)
        {
            Session = session;
            Identity = new GenericIdentity(session?.ClientName ?? string.Empty, "Session");
        }

        public Session Session { get; }

        public IIdentity Identity { get; }

        public bool IsInRole(string role) => false;
    }
}
