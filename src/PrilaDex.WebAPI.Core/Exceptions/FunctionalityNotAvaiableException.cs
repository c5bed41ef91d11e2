/*
 * Exception with a fixed message signalling an unavailable functionality, plus a constant
 * description text for documentation.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class FunctionalityNotAvaiableException : System.Exception
    {
        public const string SwaggerDescription = "W przypadku gdy funkcjonalność nie jest dostępna.";

        public FunctionalityNotAvaiableException() : base("Funckjonalność jest niedostępna.")
        {

        }
    }
}
