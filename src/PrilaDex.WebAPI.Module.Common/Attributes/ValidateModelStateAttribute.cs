/*
 * Action filter that checks model binding results before the action runs.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace PrilaDex.WebAPI.Attributes
{
    /// <summary>
    /// Odrzuca żądanie z nieprawidłowym modelem (400 z opisem ModelState) przed wykonaniem akcji.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ValidateModelStateAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (!actionContext.ModelState.IsValid)
            {
                // Setting Response here stops the pipeline, so the action never runs and the
                // client gets 400 with the ModelState errors as the body.
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, actionContext.ModelState);
            }
        }
    }
}
