using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Zdjęcie towaru wraz z zawartością.
    /// </summary>
    public class ProductPhoto : ProductPhotoListElement
    {
        public enumPhotoQuality PhotoQuality { get; set; }
        public string ContentFile_Base64 { get; set; }
    }
}
