/*
 * Contract for client sessions keyed by GUID: NewSession takes a device name and an application
 * GUID and returns a GUID, while lookup, closing and activity checks each take a session GUID.
 */
using System;
using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    /// <summary>
    /// Sesje klientów WebAPI (otwierane tokenem aplikacji, liczone w licencji).
    /// </summary>
    public interface ISessionManager
    {
        int SessionsCount { get; }
        SessionDelegate OnSessionOpened { get; set; }
        SessionDelegate OnSessionClosed { get; set; }
        SessionDelegate OnSessionExpired { get; set; }
        Guid NewSession(string deviceName, Guid appGuid);
        Session GetSession(Guid sessionGuid);
        void CloseSession(Guid sessionGuid);
        bool IsActiveSession(Guid sessionGuid);
    }
}
