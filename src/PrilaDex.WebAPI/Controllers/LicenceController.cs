/*
 * Reports licence data over two GET endpoints. The default route returns the licence entries for
 * the running module, and the route named GetLicenceStatus returns the WebAPI licence usage state.
 * Both actions only forward to injected services and wrap the result in HTTP 200. The module code
 * that selects which licences are listed is read from the common settings on each request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Interfaces;
using PrilaDex.WebAPI.Interface.ViewModels;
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
    [ControllerName("Licence")]
    public class LicenceController : ApiController, ILicenceController
    {       
        private readonly ILicenceService _licenceService;
        private readonly IModuleUseManager _moduleUseManager;
        private readonly ICommonSettingsProvider _commonSettingsProvider;

        public LicenceController(
            ILicenceService licenseService,
            IModuleUseManager moduleUseManager,
            ICommonSettingsProvider commonSettingsProvider)
        {
            _licenceService = licenseService;
            _moduleUseManager = moduleUseManager;
            _commonSettingsProvider = commonSettingsProvider;
        }

        #region GetLicenceDetails

        [HttpGet]
        [WebApiRoute()]
        [WebApiRoute(assignVersion: true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(List<LicenceInfo>))]
        public IHttpActionResult Get()
        {
            // ModuleCode is evaluated here per request, so a change to HMF_Run in the settings
            // provider changes which module's licences are returned without recreating the
            // controller.
            var licinfos = _licenceService.GetLicenceInfos(ModuleCode);

            return Ok(licinfos);
        }
        #endregion // GetLicenceDetails
        #region GetLicenceStatus

        [HttpGet]
        [WebApiRoute(customName: "GetLicenceStatus")]
        [WebApiRoute("GetLicenceStatus", true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(WebApiLicenceDataInfo))]
        public async Task<IHttpActionResult> GetLicenceStatus()
        {
            // Awaited so the request thread is released while the module use manager gathers the
            // licence data.
            var result = await _moduleUseManager.GetWebApiLicenceDataInfoAsync();
            return Ok(result);
        }
        #endregion // GetLicenceStatus
        /// <summary>
        /// Same mapping as ProxySessionManager uses: HMF_Run true gives "WAH", false gives "WAF".
        /// </summary>
        private string ModuleCode => _commonSettingsProvider.HMF_Run ? "WAH" : "WAF";

    }
}
