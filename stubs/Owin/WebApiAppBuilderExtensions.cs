// Stand-in for Microsoft.AspNet.WebApi.Owin's UseWebApi (not served): hands OWIN requests to Web API's HttpServer.
namespace Owin
{
    using System.Web.Http;
    using System.Web.Http.Owin;

    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpConfiguration configuration)
        {
            var server = new HttpServer(configuration);
            return builder.Use(typeof(HttpMessageHandlerAdapter), server);
        }

        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpServer httpServer)
        {
            return builder.Use(typeof(HttpMessageHandlerAdapter), httpServer);
        }
    }
}
