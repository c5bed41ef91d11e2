/*
 * Exception for licence configuration problems, carrying the caller's message text.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class LicenceConfigurationException : Exception
    {
        public LicenceConfigurationException(string message) : base(message)
        {
        }
    }
}
