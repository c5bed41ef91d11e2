using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Typ dokumentu wystawiany przez nabywcę (samofakturowanie) nie może być wystawiony przez WebAPI.
    /// </summary>
    public class IsIssuedByBuyerDocTypeException : Exception
    {
        public IsIssuedByBuyerDocTypeException(string typeCode) : base($"Dokument typu [{typeCode}] jest wystawiany przez nabywcę i nie może zostać wystawiony.") { }
    }
}
