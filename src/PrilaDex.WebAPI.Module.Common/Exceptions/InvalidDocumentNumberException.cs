/*
 * Thrown when a document number is invalid or can't be assigned.
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nieprawidłowy numer dokumentu.
    /// </summary>
    public class InvalidDocumentNumberException : Exception
    {
        public InvalidDocumentNumberException() : base("Nieprawidłowy numer dokumentu.") { }

        /// <summary>
        /// Puts both the rejected number and the target document id into the message.
        /// </summary>
        public InvalidDocumentNumberException(string number, int id) : base($"Nie można nadać numeru [{number}] dokumentowi o id: [{id}].") { }
    }
}
