/*
 * Serves read-only HTTP GET lookups of a single product by one of five keys: numeric id, code,
 * PKWiU, barcode or CN code. Each action puts its route value into a one-entry
 * DynamicFilterCriteriaModel with an Equals condition on a named column. It then passes that
 * filter and the request's cancellation token to the inherited FindAsync, which does the lookup
 * and builds the result. The constructor hands the logger, filter repository and card index
 * service to the base class. This class itself supplies the Products metadata and the current user
 * id through overrides.
 */
using Asp.Versioning;

using Microsoft.Extensions.Logging;

using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Products.Interfaces;
using PrilaDex.WebAPI.Services;

using Swashbuckle.Swagger.Annotations;

using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.Models;
using Lorvomex.WebApi.Infrastructure.Repositories;
using Lorvomex.WebApi.Infrastructure.Services;

using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace PrilaDex.WebAPI.Module.Products.Controllers
{
    /// <summary>
    /// All three declared API versions expose the same actions, so a change to any action applies
    /// to all of them.
    /// </summary>
    [AuthorizeSession]
    [ExceptionLogHandling]
    [ApiVersion(2026d)]
    [ApiVersion(2025.2)]
    [ApiVersion(2025.1)]
    [ControllerName("ProductsCardIndex")]
    public class ProductsCardIndexController : CardIndexController, IProductsCardIndexController
    {
        /// <summary>
        /// Read only by the GetCurrentUserId override. It is kept here because the base constructor
        /// does not take it.
        /// </summary>
        private readonly ICurrentUserService _currentUserService;

        /// <summary>
        /// Selects Products as the metadata for the inherited card-index logic. The base class
        /// reads it through this property rather than through its constructor.
        /// </summary>
        public override CardIndexMetadataModel CardIndexMetadataModel => CardIndexMetadataModel.Products;

        /// <summary>
        /// Only the first three dependencies go to the base class. The current user service stays
        /// local to this subclass.
        /// </summary>
        public ProductsCardIndexController(ILogger logger, FilterRepository filterRepository, ICardIndexService cardIndexService, ICurrentUserService currentUserService) :
            base(logger, filterRepository, cardIndexService)
        {
            _currentUserService = currentUserService;
        }

        /// <summary>
        /// Any inherited code that needs the caller's id gets it through this override, so the
        /// result depends entirely on the injected current user service.
        /// </summary>
        protected override int GetCurrentUserId()
        {
            return _currentUserService.GetCurrentUserId();
        }        
        

        /// <summary>
        /// Pobiera dane wskazanego towaru na podstawie wartości identyfikatora [Id].
        /// Zwraca kod [400] gdy odpowiedni rekord w bazie danych nie istnieje.
        /// </summary>
        /// <param name="id">Id towaru w systemie.</param>
        [HttpGet]
        [WebApiRoute("Id/{id:int}")]
        [SwaggerResponse(HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.InternalServerError, "W przypadku błędu podczas wykonania operacji SQL.", null)]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public async Task<IHttpActionResult> GetAsync(int id, CancellationToken token)
        {
            // The {id:int} route constraint means a non-numeric segment such as Id/abc never
            // matches this action, so id here is always an int.
            var filter = new DynamicFilterCriteriaModel
            {
                Filters = [
                    new ColumnFilterCriteriaModel()
                    {
                        // Column names are plain strings and are not checked by the compiler, so a
                        // misspelt name still builds and only shows up when the filter is used.
                        ColumnName = "Id",
                        Operator = OperatorValueEnum.Equals,
                        Value = id,
                    }
                ]
            };

            // Every lookup in this controller ends in this same inherited call. Status codes and
            // the response body come from FindAsync, not from this action.
            return await FindAsync(filter, token);
        }

        /// <summary>
        /// Pobiera dane wskazanego towaru na podstawie wartości indeksu [Kod].
        /// Zwraca kod [400] gdy odpowiedni rekord w bazie danych nie istnieje.
        /// </summary>
        /// <param name="code">Kod towaru.</param>
        [HttpGet]
        [WebApiRoute("Code/{code}")]
        [SwaggerResponse(HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.InternalServerError, "W przypadku błędu podczas wykonania operacji SQL.", null)]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public async Task<IHttpActionResult> GetAsync(string code, CancellationToken token)
        {
            // The same single-condition filter shape as the Id lookup, but with a string value
            // taken from the route segment as given.
            var filter = new DynamicFilterCriteriaModel
            {
                Filters =
                [
                    new ColumnFilterCriteriaModel
                    {
                        // The Code route segment maps to the Shortcut column, not to a column
                        // named Code. Renaming either side does not change the other.
                        ColumnName = "Shortcut",
                        Operator = OperatorValueEnum.Equals,
                        Value = code
                    }
                ],
            };

            // Shares the result handling of the Id lookup through FindAsync.
            return await FindAsync(filter, token);
        }

        /// <summary>
        /// Pobiera dane wskazanego towaru na podstawie wartości indeksu [PKWiU].
        /// Zwraca kod [400] gdy odpowiedni rekord w bazie danych nie istnieje.
        /// </summary>
        /// <param name="pkwiu">Wartość [PKWiU] indeksu towaru.</param>       
        [HttpGet]
        [WebApiRoute("Pkwiu/{pkwiu}")]
        [SwaggerResponse(HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.InternalServerError, "W przypadku błędu podczas wykonania operacji SQL.", null)]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public async Task<IHttpActionResult> GetByPKWiU(string pkwiu, CancellationToken token)
        {
            // Built like the Code lookup, differing only in the column name and the route segment.
            var filter = new DynamicFilterCriteriaModel
            {
                Filters =
                [
                    new ColumnFilterCriteriaModel()
                    {
                        // The column name is spelt PKWiU, with mixed case, unlike the Pkwiu route
                        // segment above.
                        ColumnName = "PKWiU",
                        Operator = OperatorValueEnum.Equals,
                        Value = pkwiu,
                    }
                ]
            };

            // Passed on unchanged together with the request's cancellation token.
            return await FindAsync(filter, token);
        }

        /// <summary>
        /// Pobiera dane wskazanego towaru na podstawie wartości indeksu [Kod kreskowy].
        /// Zwraca kod [400] gdy odpowiedni rekord w bazie danych nie istnieje.
        /// </summary>
        /// <param name="barcode">Wartość [Kod kreskowy] indeksu towaru.</param>
        [HttpGet]
        [WebApiRoute("Barcode/{barcode}")]
        [SwaggerResponse(HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.InternalServerError, "W przypadku błędu podczas wykonania operacji SQL.", null)]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public async Task<IHttpActionResult> GetByBarcode(string barcode, CancellationToken token)
        {
            // Same one-condition Equals filter, keyed on the barcode route value.
            var filter = new DynamicFilterCriteriaModel
            {
                Filters =
                [
                    new ColumnFilterCriteriaModel()
                    {
                        // Here the route segment and the column name share the same spelling,
                        // Barcode.
                        ColumnName = "Barcode",
                        Operator = OperatorValueEnum.Equals,
                        Value = barcode,
                    }
                ]
            };

            // As with every other lookup, the result comes back from the inherited FindAsync.
            return await FindAsync(filter, token);
        }

        /// <summary>
        /// Pobiera dane wskazanego towaru na podstawie wartości indeksu [Kod CN].
        /// Zwraca kod [400] gdy odpowiedni rekord w bazie danych nie istnieje.
        /// </summary>
        /// <param name="cnCode">Wartość [Kod CN] indeksu towaru.</param>        
        [HttpGet]
        [WebApiRoute("CNCode/{cnCode}")]
        [SwaggerResponse(HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.InternalServerError, "W przypadku błędu podczas wykonania operacji SQL.", null)]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public async Task<IHttpActionResult> GetByCNCode(string cnCode, CancellationToken token)
        {
            // Last of the five lookups, built the same way as the others.
            var filter = new DynamicFilterCriteriaModel
            {
                Filters =
                [
                    new ColumnFilterCriteriaModel()
                    {
                        // The column is spelt CnCode, while the route uses CNCode and the
                        // parameter uses cnCode.
                        ColumnName = "CnCode",
                        Operator = OperatorValueEnum.Equals,
                        Value = cnCode,
                    }
                ]
            };

            // Awaits the inherited lookup with the same filter and token handling as the other
            // actions.
            return await FindAsync(filter, token);
        }
    }
}
