/*
 * Exception for a unit-of-measure Guid that matches nothing; the message embeds the Guid through
 * its default ToString, as hyphenated hex digits.
 */
using System;

namespace PrilaDex.WebAPI.Module.Products.Exceptions
{
    public class ProductBarcodeGuidNotFoundException : Exception
    {
        public ProductBarcodeGuidNotFoundException(Guid guid) : base($"Nie odnaleziono jednostki miary o żądanym identyfikatorze [{guid}].") { }

        public const string SwaggerDescription = "W przypadku gdy nie odnaleziono jednostki miary o żądanym identyfikatorze.";
    }
}
