/*
 * Serves a card index over HTTP: PATCH on Filter and Find takes criteria built by a custom model
 * binder and answers with a JSON object that holds the matching rows and optional paging data, and
 * OPTIONS on Filter describes the columns that can be filtered. Both PATCH actions reject a null
 * or invalid model, then call the shared GetCardIndexPayloadAsync and turn known exception types
 * into 400 or 500 responses. The derived controller supplies the card index metadata and the
 * current user id, which flow into the repository and service calls.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Core.Extensions;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.Interface.Attributes;
using Swashbuckle.Swagger.Annotations;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Domain.Exceptions;
using Lorvomex.WebApi.Infrastructure.Models;
using Lorvomex.WebApi.Infrastructure.Repositories;
using Lorvomex.WebApi.Infrastructure.Services;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.ModelBinding;

namespace PrilaDex.WebAPI.Core.Base
{
    /// <summary>
    /// Its ModelState is the property redeclared in AdvancedApiController, so error keys reach
    /// clients with the parameter prefix stripped.
    /// </summary>
    public abstract class CardIndexController : AdvancedApiController
    {
        private readonly ILogger _logger;
        private readonly FilterRepository _filterRepository;
        private readonly ICardIndexService _cardIndexService;

        /// <summary>
        /// The metadata chooses which card index is queried and described; it is read on each
        /// request, for both the filter query and the column description.
        /// </summary>
        public abstract CardIndexMetadataModel CardIndexMetadataModel { get; }

        /// <summary>
        /// Read once per payload build and passed to the filter repository, so results can depend
        /// on who is asking.
        /// </summary>
        protected abstract int GetCurrentUserId();

        protected CardIndexController(ILogger logger, FilterRepository filterRepository, ICardIndexService cardIndexService)
        {
            _logger = logger;
            _filterRepository = filterRepository;
            _cardIndexService = cardIndexService;
        }

        /// <summary>
        /// Returns rows even when none match; FindAsync differs only in treating an empty result as
        /// a 400.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("Filter", true, true)]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(JObject))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny. W przypadku niezgodnej definicji struktury w pliku XML dla kartoteki ze strukturą bazy danych.")]
        [SwaggerResponse(HttpStatusCode.InternalServerError, Description = "W przypadku błędu podczas wykonania operacji SQL.")]
        public async Task<IHttpActionResult> FilterAsync([ModelBinder(typeof(DynamicFilterCriteriaModelBinder))]DynamicFilterCriteriaModel criteria, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (criteria == null)
            {
                return BadRequest("Model jest wymagany.");
            }

            // The criteria object may exist while binding or attribute validation failed, so both
            // checks are needed before any query runs.
            if (!ModelState.IsValid)
            {
                var errors = ModelState.GetErrors();
                return BadRequest(errors);
            }

            try
            {
                var cardIndexPayload = await GetCardIndexPayloadAsync(criteria, cancellationToken);
                return Ok(cardIndexPayload);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // The exception carries its own model state, which is logged as one line per error
                // and returned in the HttpError body with its keys.
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
            catch (Exception ex) when ((ex is IndexOutOfRangeException) || (ex is ArgumentOutOfRangeException) || (ex is SqlColumMissingException))
            {
                // Column and range faults from the filter are treated as client errors (400),
                // while SqlCommonException below maps to 500; any other exception type is not
                // caught here.
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ex}");
                return BadRequest(ex.Message);
            }
            catch (SqlCommonException ex)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ex}");
                return InternalServerError(ex.Message);
            }
        }

        [HttpPatch]
        [WebApiRoute("Find", true, true)]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(JObject))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny. W przypadku niezgodnej definicji struktury w pliku XML dla kartoteki ze strukturą bazy danych.")]
        [SwaggerResponse(HttpStatusCode.InternalServerError, Description = "W przypadku błędu podczas wykonania operacji SQL.")]
        public async Task<IHttpActionResult> FindAsync([ModelBinder(typeof(DynamicFilterCriteriaModelBinder))]DynamicFilterCriteriaModel criteria, CancellationToken cancellationToken)
        {
            if (criteria == null)
            {
                return BadRequest("Model jest wymagany.");
            }

            if (!ModelState.IsValid)
            {
                var errors = ModelState.GetErrors();
                return BadRequest(errors);
            }

            try
            {
                var cardIndexPayload = await GetCardIndexPayloadAsync(criteria, cancellationToken);
                // Indexing "data" relies on GetCardIndexPayloadAsync always adding that property;
                // an override that leaves it out makes this line throw instead of returning 400.
                if (!cardIndexPayload["data"].HasValues)
                {
                    return BadRequest("Nie odnaleziono żadnych pozycji spełniających kryteria wyszukiwania.");
                }

                return Ok(cardIndexPayload);
            }
            catch (ModelStateIsInvalidException ex)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
            catch (Exception ex) when ((ex is IndexOutOfRangeException) || (ex is ArgumentOutOfRangeException) || (ex is SqlColumMissingException))
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ex}");
                return BadRequest(ex.Message);
            }
            catch (SqlCommonException ex)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ex}");
                return InternalServerError(ex.Message);
            }
        }

        [HttpOptions]
        [WebApiRoute("Filter", true, true)]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(MetadataCardIndexFilterDescription))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy nie udało się odnaleźć pliku z definicją CardIndex dla wskazanej kartoteki.")]
        public async Task<IHttpActionResult> DescribeFilterAsync(CancellationToken cancellationToken)
        {
            try
            {
                // An ArgumentOutOfRangeException from the service becomes a 400 with its message;
                // other exceptions propagate.
                var metadata = await _cardIndexService.GetColumnsDescriptionsAsync(CardIndexMetadataModel, cancellationToken);
                return Json(metadata);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ex}");
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Virtual, so derived controllers can reshape the payload that both PATCH actions return.
        /// </summary>
        protected virtual async Task<JObject> GetCardIndexPayloadAsync(DynamicFilterCriteriaModel criteria, CancellationToken cancellationToken)
        {
            var currentUserId = GetCurrentUserId();
            var cardIndexJArray = await _filterRepository.FilterAsync(criteria, currentUserId, CardIndexMetadataModel, cancellationToken);

            // Paging metadata is fetched only when the client sent a page number, costing a second
            // repository call; without one, "pagination" is a JSON null rather than missing, e.g.
            // {"data": [...], "pagination": null}.
            var pagination = criteria.PageNumber.HasValue
                ? JToken.FromObject(await _filterRepository.GetPaginationMetadataAsync(criteria, cancellationToken))
                : JValue.CreateNull();

            // The "data" and "pagination" names form the response contract that clients and
            // FindAsync depend on.
            return new JObject
            {
                new JProperty("data", new JArray(cardIndexJArray)),
                new JProperty("pagination", pagination),
            };
        }
    }
}
