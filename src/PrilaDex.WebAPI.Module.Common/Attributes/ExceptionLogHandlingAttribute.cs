/*
 * Exception filter that only logs: it resolves ILogService, writes the controller, action, HTTP
 * method and URI together with the exception, and sets no Response.
 */
using System;
using System.Net.Http;
using System.Web.Http.Filters;
using PrilaDex.WebAPI.Base.Interfaces;

namespace PrilaDex.WebAPI.Attributes
{
    /// <summary>
    /// Loguje wyjątki akcji kontrolera (ILogService); odpowiedź błędu tworzy Web API.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ExceptionLogHandlingAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var logService = actionExecutedContext.Request.GetDependencyScope().GetService(typeof(ILogService)) as ILogService;
            var action = actionExecutedContext.ActionContext.ActionDescriptor;
            // Because of the null-conditional calls, a missing log service writes nothing, and a
            // missing descriptor leaves the bracketed names empty, e.g. "[.]", rather than
            // throwing.
            logService?.Error($"Wystąpił błąd podczas wykonywania akcji [{action?.ControllerDescriptor?.ControllerName}.{action?.ActionName}] {actionExecutedContext.Request.Method} {actionExecutedContext.Request.RequestUri}", actionExecutedContext.Exception);
        }
    }
}
