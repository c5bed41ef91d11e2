using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Typ dokumentu nie obsługuje procedury SME.
    /// </summary>
    public class DocCharacterSmeNotSupportedException : Exception
    {
        public DocCharacterSmeNotSupportedException(string typeCode) : base($"Dokument typu [{typeCode}] nie może być wystawiony w procedurze SME.") { }
    }
}
