/*
 * Exception for an unsupported photo file format, naming the format in its message.
 */
using System;

namespace PrilaDex.WebAPI.Base.Exceptions
{
    public class PhotoFileFormatNotSupportedException : Exception
    {
        public PhotoFileFormatNotSupportedException(string format)
            : base($"Format pliku [{format}] jest nieobsługiwany.")
        {
        }
    }
}
