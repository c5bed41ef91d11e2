/*
 * Adds the photo's raw bytes in Content to the list element fields.
 */
namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductPhotoModel : ProductPhotoListElementModel
    {
        public byte[] Content { get; set; }
    }
}
