/*
 * Action filter that reads the debug query parameter and, when it parses as a bool, stores it in
 * the request's IDebuggableManager before the action runs.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using PrilaDex.WebAPI.Interfaces;

namespace PrilaDex.WebAPI.Attributes
{
    /// <summary>
    /// Akcja, którą można wywołać w trybie diagnostycznym (parametr zapytania debug=true): ustawia IDebuggableManager.IsDebug żądania.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class DebuggableActionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // With no debug key, the default pair's Value is null, TryParse fails and nothing
            // changes; debug=1 also fails, while debug=false sets IsDebug to false.
            var debug = actionContext.Request.GetQueryNameValuePairs().FirstOrDefault(x => string.Equals(x.Key, "debug", StringComparison.OrdinalIgnoreCase)).Value;
            if (bool.TryParse(debug, out bool isDebug) && actionContext.Request.GetDependencyScope()?.GetService(typeof(IDebuggableManager)) is IDebuggableManager manager)
            {
                manager.IsDebug = isDebug;
            }
        }
    }
}
