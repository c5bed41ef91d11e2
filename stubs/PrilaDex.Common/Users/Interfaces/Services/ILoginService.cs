// Stand-in for PrilaDex.Users (maker's user library, not served): the login service contract.
using System;
using System.ComponentModel;
using PrilaDex.Users.Interfaces.DTO;

namespace PrilaDex.Users.Interfaces.Services
{
    public interface ILoginService
    {
        bool IsIntegratedLoginPossible { get; set; }
        User CurrentUser { get; }

        event EventHandler<LoggingCancelEventArgs> UserLoggingOn;
        event EventHandler<CancelEventArgs> UserLoggingOff;
        event EventHandler<EventArgs> UserLoggedOn;
        event EventHandler<EventArgs> UserLoggedOff;
        event EventHandler<EventArgs> LoginRequired;

        void AuthenticateUser();
        void AuthenticateUser(string login, bool integrated, string password);
        void ResetAuthenticatedUser();
    }
}
