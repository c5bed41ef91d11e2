using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Charakter dokumentu nie jest obsługiwany.
    /// </summary>
    public class NotSupportedDocumentCharacterException : Exception
    {
        public NotSupportedDocumentCharacterException(int character) : base($"Dokument o charakterze [{character}] nie jest obsługiwany.") { }
    }
}
