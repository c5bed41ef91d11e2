// Stand-in for PrilaDex.OnlineLicencing (licensing library): base licensing exception.
using System;

namespace PrilaDex.OnlineLicencing.Interfaces.Exceptions
{
    public class LicencingException : Exception
    {
        public LicencingException(string message, string code = null, Exception innerException = null)
            : base(message, innerException)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
