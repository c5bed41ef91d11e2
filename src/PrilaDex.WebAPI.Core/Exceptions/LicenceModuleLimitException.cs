/*
 * Exception raised when a licence module's usage limit is exceeded; the message appends the module
 * code after a colon.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class LicenceModuleLimitException : Exception
    {
        public const string SwaggerDescription = "W przypadku gdy przekroczono limit użytkowników licenji.";

        public LicenceModuleLimitException(string moduleCode) : base($"Przekroczono limit użycia licencji:{moduleCode}.")
        {
        }
    }
}
