/*
 * Exception raised when a licence module's session limit is exceeded; the message names the module
 * code, with a constant description text.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class LicenceModuleSessionLimitException : Exception
    {
        public const string SwaggerDescription = "W przypadku gdy przekroczono limit sesji użytkowników dla licenji.";

        public LicenceModuleSessionLimitException(string moduleCode) : base($"Przekroczono limit sesji dla modułu o kodzie {moduleCode}.")
        {
        }
    }
}
