/*
 * Generic exception for a failed SQL operation, with a fixed Polish message and a separate
 * description constant.
 */
using System;

namespace Lorvomex.WebApi.Domain.Exceptions
{
    public class SqlCommonException : Exception
    {
        public const string SwaggerDescription = "W przypadku błędu podczas wykonania operacji SQL.";

        public SqlCommonException() : base("Nastąpił błąd podczas wykonania operacji SQl.")
        {
        }
    }
}
