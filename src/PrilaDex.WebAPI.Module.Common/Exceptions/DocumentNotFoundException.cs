/*
 * Thrown when a document is missing; the message is fixed and names no identifier.
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono dokumentu.
    /// </summary>
    public class DocumentNotFoundException : Exception
    {
        public DocumentNotFoundException() : base("Nie odnaleziono żądanego dokumentu.") { }
    }
}
