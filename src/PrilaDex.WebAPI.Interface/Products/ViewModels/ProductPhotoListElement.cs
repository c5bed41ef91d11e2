/*
 * Photo metadata without content; ProductPhoto extends it with a quality setting and base64 file
 * content.
 */
using System;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Zdjęcie towaru (element listy).
    /// </summary>
    public class ProductPhotoListElement
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
