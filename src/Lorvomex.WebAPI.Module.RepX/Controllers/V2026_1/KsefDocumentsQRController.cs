/*
 * Serves two GET endpoints under version 2026.1 that return a QR link as a plain string for the
 * document given by docId, one for the certificate and one for the document itself, both produced
 * by IKsefPrintService. Each action maps known exceptions to status codes. A missing document
 * gives 404, and on the certificate route so does a missing certificate. An unsupported document
 * character gives 400, and anything else gives 500. Every failure is logged through ILogger with
 * the request URI, a newline and the message as structured fields.
 */
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Attributes;
using Lorvomex.WebAPI.Module.RepX.Exceptions;
using Lorvomex.WebAPI.Module.RepX.Services;
using System;
using System.Net;
using System.Web.Http;

using System.Net.Http;
using Asp.Versioning;
using Microsoft.Extensions.Logging;
using Swashbuckle.Swagger.Annotations;

namespace Lorvomex.WebAPI.Module.RepX.Controllers.V2026_1
{
    [ApiVersion("2026.1")]
    [AuthorizeSession]
    [ControllerName("Ksef")]
       public class KsefDocumentsQRController : AdvancedApiController
    {
        private readonly ILogger _logger;
        private readonly IKsefPrintService _ksefPrintService;

        public KsefDocumentsQRController(ILogger logger, IKsefPrintService ksefPrintService)
        {
            this._logger = logger;
            this._ksefPrintService = ksefPrintService;
        }

        [HttpGet]
        [WebApiRoute("KsefCertificateQR/{docId:int}", true, true)]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy dokument o podanym identyfikatorze nie istnieje lub nie jest fakturą ustrukturyzowaną. W przypadku gdy nie znaleziono certyfikatu KSeF dla aktualnie zalogowanego użytkownika.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy charakter dokumentu nie jest obsługiwany")]
        public IHttpActionResult GetKsefCertificateQRLinkAsync([FromUri] int docId)
        {
            try
            {
                // The service call is synchronous, and its string is returned unchanged with
                // status 200.
                string qrCodeLink = this._ksefPrintService.GetCertificateQRLink(docId);
                return Ok(qrCodeLink);
            }
            catch (KsefDocumentNotFoundException ex)
            {
                this._logger.LogWarning(ex, "{RequestUri}{NewLine}{Message}", Request.RequestUri, Environment.NewLine, ex.Message);
                return NotFound(ex.Message);
            }
            catch (KsefCertificateNotFoundException ex)
            {
                // Only this route catches KsefCertificateNotFoundException. It answers 404 like a
                // missing document, so a client can tell the two apart only by the message.
                this._logger.LogWarning(ex, "{RequestUri}{NewLine}{Message}", Request.RequestUri, Environment.NewLine, ex.Message);
                return NotFound(ex.Message);
            }
            catch (PrilaDex.WebAPI.Module.Common.Exceptions.NotSupportedDocumentCharacterException ex)
            {
                // An unsupported document character is logged as an error rather than a warning,
                // yet answered with 400.
                this._logger.LogError(ex, "{RequestUri}{NewLine}{Message}", Request.RequestUri, Environment.NewLine, ex.Message);
                return BadRequest<string>(ex.Message);
            }
            catch (System.Exception ex)
            {
                // The general catch must stay last, because C# rejects specific catch clauses
                // placed after it. It turns any other failure into 500, passing the exception
                // along.
                this._logger.LogError(ex, "{RequestUri}{NewLine}{Message}", Request.RequestUri, Environment.NewLine, ex.Message);
                return InternalServerError(ex);
            }

        }

        [HttpGet]
        [WebApiRoute("KsefDocumentQR/{docId:int}", true, true)]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy dokument o podanym identyfikatorze nie istnieje lub nie jest fakturą ustrukturyzowaną.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description =  "W przypadku gdy charakter dokumentu nie jest obsługiwany")]
        public IHttpActionResult GetKsefDocumentQRLinkAsync([FromUri] int docId)
        {
            try
            {
                // This route has no certificate-not-found case, so such an exception would fall
                // into the general 500 handler.
                string qrCodeLink = this._ksefPrintService.GetDocumentQRLink(docId);
                return Ok(qrCodeLink);
            }
            catch (KsefDocumentNotFoundException ex)
            {
                this._logger.LogWarning(ex, "{RequestUri}{NewLine}{Message}", Request.RequestUri, Environment.NewLine, ex.Message);
                return NotFound(ex.Message);
            }
            catch (PrilaDex.WebAPI.Module.Common.Exceptions.NotSupportedDocumentCharacterException ex)
            {
                this._logger.LogError(ex, "{RequestUri}{NewLine}{Message}", Request.RequestUri, Environment.NewLine, ex.Message);
                return BadRequest<string>(ex.Message);
            }
            catch (System.Exception ex)
            {
                this._logger.LogError(ex, "{RequestUri}{NewLine}{Message}", Request.RequestUri, Environment.NewLine, ex.Message);
                return InternalServerError(ex);
            }
        }
    }
}
