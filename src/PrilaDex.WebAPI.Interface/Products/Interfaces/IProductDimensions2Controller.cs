using System.Web.Http;

namespace PrilaDex.WebAPI.Interface.Products.Interfaces
{
    /// <summary>
    /// Kontroler wymiarów towarów (wersja 2.0).
    /// </summary>
    public interface IProductDimensions2Controller
    {
        IHttpActionResult Get(int productId);
        IHttpActionResult Get(string productCode);
    }
}
