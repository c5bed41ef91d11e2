/*
 * Exception with a fixed message, raised when no application users are defined.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class ApplicationUsersNotDefinedException : Exception
    {
        public ApplicationUsersNotDefinedException() : base("Nie zdefiniowano użytkowników Symfonii")
        {
        }
    }
}
