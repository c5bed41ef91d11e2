// Stand-in for Swashbuckle.Core: Swashbuckle.Application.SwaggerEnabledConfiguration.
namespace Swashbuckle.Application
{
    using System.Web.Http;

    public class SwaggerEnabledConfiguration
    {
        private readonly HttpConfiguration _httpConfig;

        public SwaggerEnabledConfiguration(HttpConfiguration httpConfig)
        {
            _httpConfig = httpConfig;
        }

        /// <summary>Serves a small page at swagger/ui/index that lists the operations of swagger/docs/{apiVersion}.</summary>
        public void EnableSwaggerUi()
        {
            // No swagger-to-UI redirect route here, unlike Swashbuckle.
            _httpConfig.Routes.MapHttpRoute(
                name: "swagger_ui",
                routeTemplate: "swagger/ui/{*assetPath}",
                defaults: null,
                constraints: null,
                handler: new SwaggerUiHandler());
        }
    }
}
