/*
 * Report endpoints: a synchronous list of definitions, and an asynchronous fetch of one report for
 * an object with PrintData.
 */
using System.Threading.Tasks;
using System.Web.Http;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;

namespace Lorvomex.WebAPI.Interface.RepX.Interfaces
{
    /// <summary>
    /// Kontroler wydruków RepX
    /// </summary>
    public interface IReportsController
    {
        IHttpActionResult GetDefinitions();
        Task<IHttpActionResult> Get(int reportId, int objectId, PrintData data);
    }
}
