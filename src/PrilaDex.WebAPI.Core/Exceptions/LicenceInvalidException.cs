/*
 * Exception for an invalid licence, passing the caller's message through unchanged.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class LicenceInvalidException : Exception
    {
        public LicenceInvalidException(string message)
            : base(message)
        { }
    }
}
