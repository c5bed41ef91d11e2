using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    /// <summary>
    /// Klasa odpowiedzialna za mapowanie obiektów modelu do poszczególnych typów widoków zdjęć produktów.
    /// </summary>
    public class ProductPhotoMapper : IProductPhotoMapper
    {
        /// <summary>
        /// Mapuje obiekt modelu zdjęcia produktu na obiekt widoku zdjęcia produktu
        /// </summary>
        /// <param name="model">Obiekt modelu do mapowania</param>
        /// <returns></returns>
        public ProductPhotoListElement Map(ProductPhotoListElementModel model)
        {
            // A null model maps to null rather than to an empty view.
            if (model == null)
                return null;

            return new ProductPhotoListElement()
            {
                Id = model.Oid,
                Name = model.Name,
                Description = model.Description,
                CreateDate = model.CreateDate
            };
        }

        /// <summary>
        /// Mapuje listę obiektów modelu zdjęcia produktu na listę obiektów widoku zdjęcia produktu
        /// </summary>
        /// <param name="models">Lista obiektów modelu do mapowania</param>
        /// <returns></returns>
        public List<ProductPhotoListElement> Map(IEnumerable<ProductPhotoListElementModel> models)
        {
            // A null sequence returns null, not an empty list. Null elements become null entries
            // in the same positions.
            if (models == null)
                return null;

            List<ProductPhotoListElement> result = new List<ProductPhotoListElement>();
            foreach (var model in models)
            {
                result.Add(this.Map(model));
            }
            return result;
        }

        /// <summary>
        /// Mapuje obiekt modelu zdjęcia produktu na obiekt widoku zdjęcia produktu
        /// </summary>
        /// <param name="model">Obiekt modelu do mapowania</param>
        /// <returns></returns>
        public ProductPhoto Map(ProductPhotoModel model)
        {
            if (model == null)
                return null;

            // The full photo view is filled with the same four fields as the list element.
            return new ProductPhoto()
            {
                Id = model.Oid,
                Name = model.Name,
                Description = model.Description,
                CreateDate = model.CreateDate
            };
        }
    }
}
