/*
 * Exception for an expired licence, with a generic message or one naming the module code, plus a
 * constant description text.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class LicenceExpiredException : Exception
    {
        public const string SwaggerDescription = "W przypadku gdy licencja wygasła";

        public LicenceExpiredException() : base("Licencja wygasła.")
        {
        }

        public LicenceExpiredException(string moduleCode) : base($"Licencja wygasła dla modułu {moduleCode}")
        {
        }
    }
}
