using Newtonsoft.Json.Linq;
using PrilaDex.WebAPI.Base.Helpers;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Core.Extensions;
using System;
using System.Data.SqlTypes;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Http.Results;

namespace PrilaDex.WebAPI.Core.Base
{
    /// <summary>
    /// Podstwawowa, zaawansowane metody rozszerzające dostępne w kontrolerach WEB API
    /// </summary>
    public abstract class AdvancedApiController : ApiController
    {
        /// <summary>
        /// Message placed in the HttpError that ValidationError returns.
        /// </summary>
        private const string firstValidationError = "Błąd wstępnej walidacji obiektu.";
        /// <summary>
        /// Builds the out-of-range message from the SqlDateTime minimum and maximum dates.
        /// </summary>
        private static string InvalidDateError(string parameterName, string value)
        {
            return string.Format("[{0}] [{1}] jest poza dopuszczalnym zakresem dat [{2}] do [{3}]",
                                parameterName, value, SqlDateTime.MinValue.Value.Date, SqlDateTime.MaxValue.Value.Date);
        }

        /// <summary>
        /// Cache for the remapped model state. It is built on the first read of ModelState and
        /// reused afterwards, so errors added to base.ModelState later do not appear in it.
        /// </summary>
        private ModelStateDictionary remappedModelState;

        /// <summary>
        /// This property hides the base ModelState with new. Only code that reaches it through this
        /// type gets the keys without the parameter prefix. Code typed as ApiController still sees
        /// the original keys.
        /// </summary>
        public new System.Web.Http.ModelBinding.ModelStateDictionary ModelState
        {
            get
            {
                {
                    if (base.ModelState != null)
                    {
                        return remappedModelState ?? (remappedModelState = remapModelState(base.ModelState));
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Metoda informuje klienta, że nowe żądanie zaczeło być przetwarzane przez serwer, lecz operacja nie została jeszcze zakończona
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Accepted(string message)
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.Accepted, message));
        }

        /// <summary>
        /// Metoda informuje klienta, że nowe żądanie zaczeło być przetwarzane przez serwer, lecz operacja nie została jeszcze zakończona
        /// </summary>
        protected IHttpActionResult Accepted<T>(T content)
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.Accepted, content));
        }

        /// <summary>
        /// Metoda informuje klienta, że nowe żądanie utworzenia obiektu zostało spełnione
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Created()
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.Created));
        }

        /// <summary>
        /// Metoda informuje klienta, że nowe żądanie utworzenia obiektu zostało spełnione; zwraca link do obiektu w nagłówku
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Created(Uri location)
        {
            ResponseMessageResult rm = ResponseMessage(Request.CreateResponse(HttpStatusCode.Created));
            rm.Response.Headers.Location = location;
            return rm;
        }

        /// <summary>
        /// Metoda informuje klienta, że nowe żądanie utworzenia obiektu zostało spełnione
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Created<T>(T content)
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.Created, content));
        }

        /// <summary>
        /// Metoda informuje o braku dostępu dla żądanej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Unauthorized(string message)
        {
            return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, message));
        }

        /// <summary>
        /// Metoda informuje o konflikcie uniemożliwiającym wykonanie żądania; konflikt jest wynikiem próby utworzenia istniejącego już obiektu.
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Conflict(string message)
        {
            return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Conflict, message));
        }

        /// <summary>
        /// Metoda informuje o braku obiektu lub kolekcji obiektów
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult NotFound(string message)
        {
            return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.NotFound, message));
        }

        /// <summary>
        /// Metoda informuje o niepoprawnym żądaniu klienta - niepowodzeniu walidacji żądanej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult BadRequest(string message, ModelStateDictionary modelState)
        {
            // Passing true as includeErrorDetail keeps exception details from the model errors in
            // the response body.
            HttpError error = new HttpError(modelState, true) { Message = message };
            return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.BadRequest, error));
        }

        /// <summary>
        /// Metoda informuje o niepoprawnym żądaniu klienta - niepowodzeniu walidacji żądanej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult BadRequest<T>(T content)
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.BadRequest, content));
        }

        /// <summary>
        /// Metoda informuje o niepowodzeniu wstępnej walidacji obiektu
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult ValidationError()
        {
            // Uses the remapped ModelState, so the error keys sent to the client lack the action
            // parameter prefix.
            return BadRequest(firstValidationError, ModelState);
        }

        /// <summary>
        /// Metoda informuje o nowej lokalizacji obiektu przekazanej przez nagłówek; zasoby powinny zostać przypisane do nowej lokalizacji 
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult MovedPermanently(Uri location)
        {
            ResponseMessageResult rm = ResponseMessage(Request.CreateResponse(HttpStatusCode.MovedPermanently));
            rm.Response.Headers.Location = location;
            return rm;
        }

        /// <summary>
        /// Metoda informuje o braku uprawnień dla żądanej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Forbidden()
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.Forbidden));
        }

        /// <summary>
        /// Metoda informuje o braku uprawnień dla żądanej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult Forbidden(string message)
        {
            return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Forbidden, message));
        }

        /// <summary>
        /// Metoda informuje o niepoprawnym formacie pliku dla żądanej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult UnprocessableEntity()
        {
            // The status is cast from 422 because the HttpStatusCode enum used here has no named
            // member for it.
            return ResponseMessage(Request.CreateResponse((HttpStatusCode)422));
        }

        /// <summary>
        /// Metoda informuje o niepoprawnym formacie pliku dla żądanej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult UnprocessableEntity(string message)
        {
            return ResponseMessage(Request.CreateErrorResponse((HttpStatusCode)422, message));
        }

        /// <summary>
        /// Metoda informuje o rzuceniu wyjątku wewnętrznego serwera
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult InternalServerError(string message)
        {
            return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.InternalServerError, message));
        }

        /// <summary>
        /// Metoda informuje o braku danych do przedstawienia w danej akcji
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult NoContent()
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.NoContent));
        }

        /// <summary>
        /// Metoda informuje o braku możlwiości zwrócenia klientowi żądanego kontentu
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult NotAcceptable()
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.NotAcceptable));
        }

        /// <summary>
        /// Metoda informuje o braku możlwiości zwrócenia klientowi żądanego kontentu
        /// </summary>
        [System.Web.Http.NonAction]
        protected IHttpActionResult NotAcceptable(string message)
        {
            return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.NotAcceptable, message));
        }

        /// <summary>
        /// Metoda zwraca wiadomośc ze struktury błędów modelu
        /// </summary>
        [System.Web.Http.NonAction]
        protected string ToString(ModelStateDictionary modelState)
        {
            // The result has one "[key]: [message]" line per model error, with the trailing
            // newline cut off. A null or error-free dictionary gives an empty string.
            string error = string.Empty;
            if (modelState == null)
                return error;

            foreach (string key in modelState.Keys)
            {
                foreach (ModelError e in modelState[key].Errors)
                {
                    error += string.Format("[{0}]: [{1}]{2}", key, e.ErrorMessage, Environment.NewLine);
                }
            }
            var lastIndex = error.LastIndexOf(Environment.NewLine);
            if (lastIndex >= 0)
                error = error.Substring(0, lastIndex);
            return error;
        }

        [System.Web.Http.NonAction]
        protected PrilaDex.WebAPI.Base.Objects.DateRange ValidateDateRange(DateTime? dateFrom = null, DateTime? dateTo = null)
        {
            // A missing lower bound becomes the earliest SqlDateTime date, and a missing upper
            // bound becomes the date part of the latest SqlDateTime.
            if (!dateFrom.HasValue)
            {
                dateFrom = SqlDateTime.MinValue.Value.Date;
            }
            else
            {
                if (dateFrom < SqlDateTime.MinValue.Value)
                    throw new ArgumentOutOfRangeException(InvalidDateError(nameof(dateFrom), dateFrom.ToString()));
            }

            if (!dateTo.HasValue)
            {
                dateTo = SqlDateTime.MaxValue.Value.Date;
            }
            else
            {
                // Compared with the full SqlDateTime maximum, including its time of day. Any time
                // on the last allowed day therefore passes here, unlike in ValidateDate.
                if (dateTo > SqlDateTime.MaxValue.Value)
                    throw new ArgumentOutOfRangeException(InvalidDateError(nameof(dateTo), dateTo.ToString()));
            }

            // The order check uses dates only. A range within one day whose start time is later
            // than its end time passes, and the returned range keeps the original times.
            if (dateFrom.Value.Date > dateTo.Value.Date)
                throw new InvalidDateRangeException();

            return new PrilaDex.WebAPI.Base.Objects.DateRange(dateFrom.Value, dateTo.Value);
        }

        [System.Web.Http.NonAction]
        protected void ValidateDate(DateTime? date)
        {
            // A null date is accepted without checks.
            if (!date.HasValue)
                return;
            // The upper bound here is the date part of the SqlDateTime maximum. Any time after
            // midnight on that last day is rejected.
            if ((date < SqlDateTime.MinValue.Value.Date) || (date > SqlDateTime.MaxValue.Value.Date))
                throw new ArgumentOutOfRangeException(InvalidDateError(nameof(date), date.ToString()));
        }

        [System.Web.Http.NonAction]
        protected void ValidatePagination(int page, int limitPerPage)
        {
            // Both values must be at least 1.
            if (page <= 0)
                throw new InvalidParameterValueException(nameof(page), "Wartość nie może być mniejsza bądź równa 0.");

            if (limitPerPage <= 0)
                throw new InvalidParameterValueException(nameof(limitPerPage), "Wartość nie może być mniejsza bądź równa 0.");
        }

        private ModelStateDictionary remapModelState(ModelStateDictionary modelState)
        {
            ModelStateDictionary result = new ModelStateDictionary();

            // If two keys reduce to the same name after the prefix is removed, Add throws
            // ArgumentException.
            foreach (var s in modelState)
                result.Add(removeParameterFromKey(s.Key), s.Value);

            return result;
        }

        /// <summary>
        /// Removes the leading parameter name from a model-state key. For example, "model.Name"
        /// becomes "Name" and "items[0].Name" becomes "[0].Name". A key with no dot, or one that
        /// starts with "[", is returned unchanged.
        /// </summary>
        private string removeParameterFromKey(string key)
        {
            var index = key.IndexOf('.');

            // When the part up to the first dot holds an indexer, the cut moves to just before the
            // "[" so that the index is kept.
            if (key.Substring(0, index + 1).Contains("["))
                index = key.IndexOf("[") - 1;
            return key.Substring(index + 1);
        }

        protected string GenerateNextPageLink(int totalItems, int limitPerPage, int actualPageNumber, int orderBy)
        {
            // Returns no link once this page reaches or passes the last item. With 25 items and 10
            // per page, page 2 gives 25 − 20 = 5, so a link to page 3 is returned; page 3 gives 25
            // − 30 < 0, so the result is null.
            if (totalItems - (limitPerPage * actualPageNumber) <= 0)
                return null;

            return GenerateUrl(new { Page = actualPageNumber + 1, size = limitPerPage, OrderBy = orderBy });
        }

        protected string GeneratePreviousPageLink(int limitPerPage, int actualPageNumber, int orderBy)
        {
            // Page 1 or lower has no previous page.
            if (actualPageNumber <= 1)
                return null;

            return GenerateUrl(new { Page = actualPageNumber - 1, size = limitPerPage, OrderBy = orderBy });
        }

        private string GenerateUrl(object routeValues)
        {
            object myRouteName = "";
            var routeData = Request.GetRouteData();
            // An attribute-routed action carries its route name in the MS_DirectRouteName data
            // token. When the route lacks that token, the name falls back to DefaultApi. When
            // there is no route data at all, the comparison is not false, so the name keeps its
            // initial value.
            if (routeData?.Route.DataTokens.TryGetValue("MS_DirectRouteName", out myRouteName) == false)
                myRouteName = "DefaultApi";

            return Url.Link((string)myRouteName, routeValues);
        }
    }
}
