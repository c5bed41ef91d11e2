/*
 * Exception carrying a caller-supplied message about an invalid work mode.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class InvalidWorkModeException : System.Exception
    {
        public InvalidWorkModeException(string message) : base(message)
        {
        }
    }
}
