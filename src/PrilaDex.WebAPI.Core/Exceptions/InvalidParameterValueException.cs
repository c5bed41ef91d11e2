/*
 * Exception for an invalid parameter value, with three levels of detail: a generic message, a
 * message naming the parameter in brackets, and that message followed by a space and extra text.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class InvalidParameterValueException : System.Exception
    {        
        public const string SwaggerDescription = "W przypadku gdy wartość parametru jest nieprawidłowa.";

        public InvalidParameterValueException() : base("Wartość parametru jest nieprawidłowa.") { }

        public InvalidParameterValueException(string paramName) : base($"Wartość parametru [{paramName}] jest nieprawidłowa.")
        {
        }

        public InvalidParameterValueException(string paramName, string additionalMsg) : base($"Wartość parametru [{paramName}] jest nieprawidłowa. {additionalMsg}")
        {
        }
    }
}
