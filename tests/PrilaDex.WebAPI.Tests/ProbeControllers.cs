/*
 * Defines controllers that the server fixture serves through its test module loader. They exercise
 * session authorisation, exception logging, model validation, enum route binding and versioned
 * routing with the server's own attributes. The two Twin controllers in different namespaces share
 * one controller name but declare different API versions, so the controller selector must choose
 * between them by version.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Http;
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Interface.Attributes;

namespace PrilaDex.WebAPI.Tests
{
    // Controllers shaped like the modules' ones, served by the real Startup next to the server's controllers.
    [AuthorizeSession]
    [ExceptionLogHandling]
    [ApiVersion(2026.0)]
    [ControllerName("SessionProbe")]
    public class SessionProbeController : ApiController
    {
        private readonly ISessionFactory _sessionFactory;

        public SessionProbeController(ISessionFactory sessionFactory) => _sessionFactory = sessionFactory;

        [HttpGet]
        [WebApiRoute()]
        public IHttpActionResult Get(IssueInvoiceKind kind = IssueInvoiceKind.Legacy)
            => Ok(_sessionFactory.TryGetCurrentSession(out var session) ? session.ClientName + ":" + kind : null);
    }

    public class ProbeModel
    {
        /// <summary>
        /// A body without Name leaves the model state invalid before the action runs.
        /// </summary>
        [Required]
        public string Name { get; set; }
    }

    [ExceptionLogHandling]
    [ApiVersion(2026.0)]
    [ControllerName("FiltersProbe")]
    public class FiltersProbeController : ApiController
    {
        [HttpPost]
        [WebApiRoute()]
        [ValidateModelState]
        public IHttpActionResult Post([FromBody] ProbeModel model) => Ok(model.Name);

        [HttpGet]
        [WebApiRoute(customName: "Fail")]
        public IHttpActionResult Fail() => throw new InvalidOperationException("probe failure 42");
    }
}

namespace PrilaDex.WebAPI.Tests.Twins
{
    [ApiVersion(2025.2)]
    [ApiVersion(2026.0)]
    [ControllerName("Twin")]
    public class TwinController : ApiController
    {
        /// <summary>
        /// The controller declares both 2025.2 and 2026.0; the two routes on this action differ
        /// only in assignVersion.
        /// </summary>
        [HttpGet]
        [WebApiRoute()]
        [WebApiRoute(assignVersion: true)]
        public IHttpActionResult Get() => Ok("2026.0");

        [HttpGet]
        [WebApiRoute("{id:int}")]
        public IHttpActionResult Get(int id) => NotFound();
    }
}

namespace PrilaDex.WebAPI.Tests.Twins.V2026_1
{
    [ApiVersion("2026.1")]
    [ControllerName("Twin")]
    public class TwinController : ApiController
    {
        [HttpGet]
        [WebApiRoute()]
        [WebApiRoute(assignVersion: true)]
        public IHttpActionResult Get() => Ok("2026.1");
    }
}
