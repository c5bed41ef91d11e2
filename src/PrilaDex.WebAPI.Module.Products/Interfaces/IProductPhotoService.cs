using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Module.Products.Interfaces
{
    /// <summary>
    /// Serwis zdjęć produktów.
    /// </summary>
    public interface IProductPhotoService
    {
        /// <summary>
        /// Pobiera listę zdjęć powiązanych z produktem.
        /// </summary>
        /// <param name="productId">Id produktu.</param>
        /// <returns>Lista zdjęć produktu.</returns>
        List<ProductPhotoListElement> GetPhotos(int productId);

        /// <summary>
        /// Pobiera zdjęcie o określonej rozdzielczości.
        /// </summary>
        /// <param name="photoId">Id zdjęcia.</param>
        /// <param name="photoQuality">Wybrana rozdzielczość zdjęcia.</param>
        /// <returns>Obiekt zdjęcia wraz z zakodowaną paczką bajtów.</returns>
        Task<ProductPhoto> GetPhoto(int photoId, enumPhotoQuality photoQuality);
        /// <summary>
        /// Code-based counterpart of GetPhotos(int productId). Both overloads return lists of
        /// ProductPhotoListElement, so a caller that holds only the product code can use this one
        /// directly.
        /// </summary>
        List<ProductPhotoListElement> GetPhotos(string productCode);
    }
}
