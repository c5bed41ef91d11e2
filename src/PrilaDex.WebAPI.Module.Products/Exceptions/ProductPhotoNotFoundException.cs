/*
 * Exception for a photo id that matches nothing; a null id leaves the brackets in its message
 * empty.
 */
using System;

namespace PrilaDex.WebAPI.Module.Products.Exceptions
{
    public class ProductPhotoNotFoundException : Exception
    {
        public ProductPhotoNotFoundException(int? id) : base($"Nie odnaleziono żądanego zdjęcia o id: [{id}].") { }

        public const string SwaggerDescription = "W przypadku gdy nie odnaleziono żadnego zdjęcia o wskazanym Id.";
    }
}
