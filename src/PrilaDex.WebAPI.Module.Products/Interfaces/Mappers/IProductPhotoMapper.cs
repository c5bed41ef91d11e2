/*
 * Declares conversion of photo database models into Web API view models, for single list elements,
 * lists of them, and a full photo.
 */
using System.Collections.Generic;
using VM = PrilaDex.WebAPI.Interface.Products.ViewModels;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    public interface IProductPhotoMapper
    {
        VM.ProductPhotoListElement Map(Models.ProductPhotoListElementModel model);
        List<VM.ProductPhotoListElement> Map(IEnumerable<Models.ProductPhotoListElementModel> models);

        VM.ProductPhoto Map(Models.ProductPhotoModel model);
    }
}
