/*
 * Exposes report definitions and PDF generation over HTTP for session-authorized callers,
 * delegating all work to IReportService. GetDefinitions returns the service's list as is. Get
 * renders a single object into a PDF and turns three known service exceptions into 400, 404 and
 * 422 responses, each with the exception message as the body. Any other exception leaves the
 * action and is left to the filters on the controller.
 */
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using Lorvomex.WebAPI.Interface.RepX;
using Lorvomex.WebAPI.Interface.RepX.Interfaces;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Exceptions;
using Lorvomex.WebAPI.Module.RepX.Services;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using Asp.Versioning;
using Swashbuckle.Swagger.Annotations;

namespace Lorvomex.WebAPI.Module.RepX.Controllers
{
    [AuthorizeSession]
    [ExceptionLogHandling]
    [ControllerName("Reports")]
    [ApiVersion("2025.1")]
    [ApiVersion("2025.2")]
    [ApiVersion("2026.0")]
    public class ReportsController : AdvancedApiController, IReportsController
    {
        private readonly IReportService reportService;
        private readonly ILogService logService;
        private readonly IMessageBus messageBus;

        public ReportsController(IReportService reportService, ILogService logService, IMessageBus messageBus)
        {
            this.reportService = reportService;
            this.logService = logService;
            this.messageBus = messageBus;
        }

        [HttpGet]
        [WebApiRoute("Definitions", false, true)]
        [WebApiRoute("Definitions", true, true)]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(System.Collections.Generic.List<ReportDefinition>))]
        public IHttpActionResult GetDefinitions()
        {
            var result = reportService.GetDefinitions();
            return Ok(result);
        }

        [HttpPatch]
        [WebApiRoute(false, true)]
        [WebApiRoute("{reportId:int}/{objectId:int}", true, true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "Wystąpił błąd podczas generowania wydruku.")]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "Nie odnaleziono żądanej definicji raportu RepX.")]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> Get(int reportId, int objectId, [FromBody] PrintData data)
        {
            try
            {
                // The service takes a sequence of object ids, and this route always wraps the
                // single objectId in a one-element array alongside the PrintData body.
                var pdf = await this.reportService.GetPDF(reportId, new[] { objectId }, data);
                return Ok(pdf);
            }
            catch (ReportGenerateException ex)
            {
                // A generation error is logged as a warning with the request URI and message,
                // passing the inner exception, and the message goes back to the client as 400.
                this.logService.Warn($"{Request.RequestUri}{Environment.NewLine}{ex.Message}", ex.InnerException);
                return BadRequest<string>(ex.Message);
            }
            catch (ReportDefinitionNotFoundException ex)
            {
                // A missing definition is not written to the log service. It is sent as an error
                // on the message bus before answering 404.
                this.messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException ex)
            {
                // An unsupported definition location is logged as a warning without the exception
                // object and answered with status 422.
                this.logService.Warn($"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
                return UnprocessableEntity(ex.Message);
            }
        }
    }
}
