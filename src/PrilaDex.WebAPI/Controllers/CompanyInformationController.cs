/*
 * Serves the company information over a single GET endpoint by delegating to an injected
 * ICompanyInfoProvider and returning its result with HTTP 200. The provider arrives through the
 * constructor and is the controller's only state. The action does no checking or shaping of the
 * value it receives, so whatever the provider returns, including null, is passed to Ok unchanged.
 */
using System.Net;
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
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Objects;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using Swashbuckle.Swagger.Annotations;
using PrilaDex.WebAPI.Services;

namespace PrilaDex.WebAPI.Controllers
{
    [ExceptionLogHandling]
    [ApiVersion(2025.1)]
    [ApiVersion(2025.2)]
    [ApiVersion(2026.0)]
    [ControllerName("CompanyInformation")]
    public class CompanyInformationController : ApiController, ICompanyInformationController
    {
        /// <summary>
        /// Set once in the constructor and read on every request.
        /// </summary>
        private readonly ICompanyInfoProvider _companyInfoProvider;
        public CompanyInformationController(ICompanyInfoProvider companyInfoProvider)
        {
            _companyInfoProvider = companyInfoProvider;
        }
        #region GetCompanyInfo
        [HttpGet]
        [WebApiRoute()]
        [WebApiRoute(assignVersion: true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(CompanyInfo))]
        public IHttpActionResult Get()
        {
            var companyInfo = _companyInfoProvider.GetCompanyInfo();
            return Ok(companyInfo);
        }
        #endregion // GetCompanyInfo

    }
}
