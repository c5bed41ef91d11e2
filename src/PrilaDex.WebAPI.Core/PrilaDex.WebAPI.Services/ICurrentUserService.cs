using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Services
{
    /// <summary>
    /// Użytkownik ERP bieżącej sesji.
    /// </summary>
    public interface ICurrentUserService
    {
        /// <summary>
        /// Identifier of the ERP user of the current session. It is the same user that
        /// GetCurrentUser describes.
        /// </summary>
        int GetCurrentUserId();
        CurrentUserInformation GetCurrentUser();
    }
}
