/*
 * Exception for an application version that does not match the licence, with a fixed default
 * message or a caller-supplied one.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class WebApiVersionNotSupportedByLicenceException : Exception
    {
        public WebApiVersionNotSupportedByLicenceException() : base("Wersja aplikacji jest niezgodna z wymaganą w licencji.")
        {

        }

        public WebApiVersionNotSupportedByLicenceException(string message) : base(message)
        {
        }
    }
}
