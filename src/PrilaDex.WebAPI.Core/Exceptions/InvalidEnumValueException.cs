/*
 * Exception for a parameter whose value lies outside an enumeration, with a message naming both
 * the parameter and the enum.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class InvalidEnumValueException : System.Exception
    {
        public const string SwaggerDescription = "Wartość parametru nie znajduje się w zakresie wyliczenia.";

        public InvalidEnumValueException(string parameterName, string enumName) : base($"Wartość parametru {parameterName} nie znajduje się w zakresie wyliczenia {enumName}.")
        {

        }
    }
}
