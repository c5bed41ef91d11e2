using Microsoft.Owin;
using PrilaDex.WebAPI.Middleware;
using Unity;
using Owin;

namespace PrilaDex.WebAPI.Extensions
{
    /// <summary>
    /// Extension method do używania SessionCheckActivityHandler w OWIN pipeline.
    /// </summary>
    public static class SessionActivityMiddlewareExtensions
    {
        /// <summary>
        /// Rejestruje SessionCheckActivityHandler w OWIN pipeline.
        /// </summary>
        /// <param name="app">IAppBuilder do którego przypisać middleware.</param>
        /// <param name="container">Unity Container dla Dependency Injection handlera.</param>
        /// <returns>IAppBuilder dla chaining.</returns>
        /// <example>
        /// // W Startup.cs (po inicjalizacji container):
        /// app.UseSessionActivity(container);
        /// </example>
        public static IAppBuilder UseSessionActivity(this IAppBuilder app, IUnityContainer container)
        {
            // OWIN builds the handler with the next middleware plus the container as constructor
            // arguments. Its place in the pipeline follows the order of Use calls.
            return app.Use<SessionCheckActivityHandler>(container);
        }
    }
}
