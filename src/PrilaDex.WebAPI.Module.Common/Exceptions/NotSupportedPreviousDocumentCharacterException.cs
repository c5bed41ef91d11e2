using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Charakter dokumentu korygowanego nie jest obsługiwany.
    /// </summary>
    public class NotSupportedPreviousDocumentCharacterException : Exception
    {
        public NotSupportedPreviousDocumentCharacterException(int character) : base($"Korekta dokumentu o charakterze [{character}] nie jest obsługiwana.") { }
    }
}
