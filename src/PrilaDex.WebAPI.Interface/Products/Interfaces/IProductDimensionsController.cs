/*
 * Contract for reading and updating product dimensions, where each read and update is overloaded
 * to name the product either by integer id or by string code. Updates take either one Dimension or
 * a list of them, while GetClassification takes no product at all.
 */
using System.Collections.Generic;
using System.Web.Http;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Interface.Products.Interfaces
{
    /// <summary>
    /// Kontroler wymiarów towarów.
    /// </summary>
    public interface IProductDimensionsController
    {
        IHttpActionResult Get(int productId);
        IHttpActionResult Get(string productCode);
        IHttpActionResult Update(int productId, Dimension productDimension);
        IHttpActionResult Update(string productCode, Dimension productDimension);
        IHttpActionResult Update(int productId, List<Dimension> productDimensions);
        IHttpActionResult Update(string productCode, List<Dimension> productDimensions);
        IHttpActionResult GetClassification();
    }
}
