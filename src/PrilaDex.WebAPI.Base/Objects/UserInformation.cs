using System;

namespace PrilaDex.WebAPI.Base.Objects
{
    /// <summary>
    /// Obiekt zawierający informacje o użytkowniku.
    /// </summary>
    public class UserInformation
    {
        /// <summary>
        /// GUID aplikacji, której z poziomu której zalogował się użytkownik.
        /// </summary>
        public Guid ApplicationGuid { get; set; }

        /// <summary>
        /// Określa jak wiele instancji może posiadać użytkownik jednocześnie.
        /// </summary>
        public int InstancesNumber { get; set; }

        #region Authentication
        /// <summary>
        /// Login użytkownika.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Hasło użytkownika.
        /// </summary>
        public string Password { get; set; }
        #endregion Authentication
    }
}
