/*
 * Contract for a controller with one parameterless Get returning an IHttpActionResult.
 */
using System.Web.Http;

namespace PrilaDex.WebAPI.Interface.Interfaces
{
    public interface IAliveController
    {
        IHttpActionResult Get();
    }
}
