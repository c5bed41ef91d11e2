/*
 * Exception raised when the licence lacks a module; the message includes the missing module code,
 * with a constant description text.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class LicenceModuleNotFoundException : Exception
    {
        public const string SwaggerDescription = "W przypadku gdy nie znaleziono modułu licencji.";

        public LicenceModuleNotFoundException(string moduleCode) : base($"Nie znaleziono modułu o kodzie {moduleCode} w licencji.")
        {
        }
    }
}
