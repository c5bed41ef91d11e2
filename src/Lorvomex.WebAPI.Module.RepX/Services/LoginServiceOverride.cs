/*
 * Answers login-service queries from the web request's current user instead of interactive
 * sign-in: CurrentUser is read fresh from ICurrentUserService on each access, integrated login is
 * always reported as unavailable, and the authenticate and reset methods do nothing.
 */
using System;
using System.ComponentModel;
using PrilaDex.Users.Interfaces;
using PrilaDex.Users.Interfaces.DTO;
using PrilaDex.Users.Interfaces.Services;
using PrilaDex.WebAPI.Services;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
    /// <summary>
    /// Override of <see cref="ILoginService" /> to prevent blocking when the real service shows a WPF login dialog.
    /// Provides current user context using <see cref="ICurrentUserService" /> for web API scenarios.
    /// </summary>
    public class LoginServiceOverride : ILoginService
    {
        private ICurrentUserService _currentUserService;

        public LoginServiceOverride(ICurrentUserService currentUserService)
        {
            _currentUserService = currentUserService;
        }

        public bool IsIntegratedLoginPossible
        {
            get
            {
                return false;
            }
            // Assigned values are discarded, so the getter keeps returning false.
            set
            {
            }
        }

        public User CurrentUser
        {
            get
            {
                // A null user gives a null CurrentUser; otherwise a new User is built on each
                // access, carrying only Id with other fields left at defaults.
                var currentUser = _currentUserService.GetCurrentUser();
                if (currentUser == null)
                {
                    return null;
                }

                return new User
                {
                    Id = currentUser.Id
                };
            }
        }

        public event EventHandler<LoggingCancelEventArgs> UserLoggingOn;
        public event EventHandler<CancelEventArgs> UserLoggingOff;
        public event EventHandler<EventArgs> UserLoggedOn;
        public event EventHandler<EventArgs> UserLoggedOff;
        public event EventHandler<EventArgs> LoginRequired;

        /// <summary>
        /// Returns at once, so callers see no dialog and CurrentUser is unchanged.
        /// </summary>
        public void AuthenticateUser()
        {
        }

        public void AuthenticateUser(string login, bool integrated, string password)
        {
        }

        public void ResetAuthenticatedUser()
        {
        }
    }
}
