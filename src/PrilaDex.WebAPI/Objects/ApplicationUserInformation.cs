using System;
using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Objects
{
    /// <summary>
    /// Użytkownik aplikacji z WebAPI.config (login ERP i ApplicationGUID).
    /// </summary>
    public class ApplicationUserInformation : ApplicationInformation
    {
        /// <summary>
        /// Every instance gets a new random Id, so two built from the same login and GUID differ by
        /// Id.
        /// </summary>
        public ApplicationUserInformation(string login, Guid appGuid)
        {
            Id = Guid.NewGuid();
            Login = login;
            AppGuid = appGuid;
        }
    }
}
