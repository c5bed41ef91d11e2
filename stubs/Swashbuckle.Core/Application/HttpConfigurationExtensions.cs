// Stand-in for Swashbuckle.Core: Swashbuckle.Application.HttpConfigurationExtensions.EnableSwagger.
namespace Swashbuckle.Application
{
    using System;
    using System.Web.Http;

    public static class HttpConfigurationExtensions
    {
        /// <summary>Serves the swagger document at swagger/docs/{apiVersion}.</summary>
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, Action<SwaggerDocsConfig> configure = null)
        {
            var config = new SwaggerDocsConfig();
            configure?.Invoke(config);
            // The template is fixed here; Swashbuckle also offers an EnableSwagger overload that
            // takes a custom one.
            httpConfig.Routes.MapHttpRoute(
                name: "swagger_docs",
                routeTemplate: "swagger/docs/{apiVersion}",
                defaults: null,
                constraints: null,
                handler: new SwaggerDocsHandler(config));
            return new SwaggerEnabledConfiguration(httpConfig);
        }
    }
}
