/*
 * Exception raised when the dateFrom parameter is later than dateTo, with a fixed message and a
 * constant description text.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class InvalidDateRangeException : System.Exception
    {
        public const string SwaggerDescription = "W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo]";

        public InvalidDateRangeException() : base($"Wartość parametru [dateFrom], nie może być większa niż wartość parametru [dateTo].")
        {

        }
    }
}
