/*
 * Contract with a synchronous Get and an asynchronous GetLicenceStatus, both returning action
 * results.
 */
using System.Threading.Tasks;
using System.Web.Http;

namespace PrilaDex.WebAPI.Interface.Interfaces
{
    public interface ILicenceController
    {
        IHttpActionResult Get();

        Task<IHttpActionResult> GetLicenceStatus();
    }
}
