// Stand-in for PrilaDex.OnlineLicencing (licensing library): error of the external (multi-company) licence.
using System;

namespace PrilaDex.OnlineLicencing.Interfaces.Exceptions
{
    public class ExternalLicenceException : LicencingException
    {
        public ExternalLicenceException(string message, string code, Exception innerException = null)
            : base(message, code, innerException)
        {
        }
    }
}
