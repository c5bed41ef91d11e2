/*
 * Asynchronous product card index lookups by id, code, PKWiU, barcode or CN code, each taking a
 * CancellationToken that is passed to the implementation.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace PrilaDex.WebAPI.Interface.Products.Interfaces
{
    /// <summary>
    /// Kontroler kartoteki towarów.
    /// </summary>
    public interface IProductsCardIndexController
    {
        Task<IHttpActionResult> GetAsync(int id, CancellationToken token);
        Task<IHttpActionResult> GetAsync(string code, CancellationToken token);
        Task<IHttpActionResult> GetByPKWiU(string pkwiu, CancellationToken token);
        Task<IHttpActionResult> GetByBarcode(string barcode, CancellationToken token);
        Task<IHttpActionResult> GetByCNCode(string cnCode, CancellationToken token);
    }
}
