/*
 * Exposes a liveness endpoint that answers a GET with HTTP 200 and the server's current time. The
 * controller is offered under API versions 2025.1, 2025.2 and 2026.0. Its single action carries
 * two WebApiRoute attributes, one of them with assignVersion set, and the controller has no
 * dependencies or state.
 */
using System;
using System.Net;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Interfaces;
using PrilaDex.WebAPI.Objects;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using Swashbuckle.Swagger.Annotations;


namespace PrilaDex.WebAPI.Controllers
{
    [ExceptionLogHandling]
    [ApiVersion(2025.1)]
    [ApiVersion(2025.2)]
    [ApiVersion(2026.0)]
    [ControllerName("Alive")]
    public class AliveController : ApiController, IAliveController
    {
        #region Get

        [HttpGet]
        [WebApiRoute()]
        [WebApiRoute(assignVersion: true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(DateTime))]
        public IHttpActionResult Get()
        {
            // DateTime.Now is the server's local time, not UTC.
            return Ok(DateTime.Now);
        }
        #endregion // Get

    }
}
