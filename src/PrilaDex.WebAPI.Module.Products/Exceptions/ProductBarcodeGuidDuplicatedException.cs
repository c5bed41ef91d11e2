/*
 * Exception for a list that holds more than one unit of measure with the same identifier; its
 * message and SwaggerDescription constant share that wording.
 */
using System;

namespace PrilaDex.WebAPI.Module.Products.Exceptions
{
    public class ProductBarcodeGuidDuplicatedException : Exception
    {
        public ProductBarcodeGuidDuplicatedException() : base($"Lista zawiera więcej niż jedną jednostkę miary o tej samym identyfikatorze.") { }

        public const string SwaggerDescription = "W przypadku gdy lista zawiera więcej niż jedną jednostkę miary o tej samym identyfikatorze.";
    }
}
