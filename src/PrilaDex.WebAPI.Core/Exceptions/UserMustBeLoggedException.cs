/*
 * Exception with the default message, signalling that the user must be logged in.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class UserMustBeLoggedException : Exception
    {
        public UserMustBeLoggedException()
        {
        }
    }
}
