/*
 * Product photo contract: list photos of a product by id or code, or fetch one photo
 * asynchronously by photoId at a given enumPhotoQuality.
 */
using System.Threading.Tasks;
using System.Web.Http;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.Interfaces
{
    /// <summary>
    /// Kontroler zdjęć towarów.
    /// </summary>
    public interface IProductPhotosController
    {
        IHttpActionResult Get(int productId);
        IHttpActionResult Get(string productCode);
        Task<IHttpActionResult> Get(int photoId, enumPhotoQuality quality);
    }
}
