// Stand-in for Asp.Versioning.WebApi's HttpConfiguration.AddApiVersioning (the package is not served).
namespace System.Web.Http
{
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http.Dispatcher;
    using Asp.Versioning;
    using Asp.Versioning.Dispatcher;

    public static class ApiVersioningHttpConfigurationExtensions
    {
        /// <summary>Installs the versioned controller selector and, with ReportApiVersions, the api-supported-versions header.</summary>
        public static void AddApiVersioning(this HttpConfiguration configuration, Action<ApiVersioningOptions> setupAction)
        {
            var options = new ApiVersioningOptions();
            setupAction?.Invoke(options);
            configuration.Properties[typeof(ApiVersioningOptions)] = options;
            configuration.Services.Replace(typeof(IHttpControllerSelector), new ApiVersionControllerSelector(configuration, options));
            if (options.ReportApiVersions)
            {
                configuration.Filters.Add(new ReportApiVersionsAttribute());
            }
        }

        public static ApiVersioningOptions GetApiVersioningOptions(this HttpConfiguration configuration)
            => configuration.Properties.TryGetValue(typeof(ApiVersioningOptions), out var options) ? (ApiVersioningOptions)options : null;
    }

    /// <summary>Adds the header "api-supported-versions" with the versions of the answering controller.</summary>
    public sealed class ReportApiVersionsAttribute : Filters.ActionFilterAttribute
    {
        public override void OnActionExecuted(Filters.HttpActionExecutedContext actionExecutedContext)
        {
            var response = actionExecutedContext.Response;
            var controller = actionExecutedContext.ActionContext?.ControllerContext?.ControllerDescriptor;
            if (response == null || controller == null)
            {
                return;
            }

            var versions = ApiVersionControllerSelector.GetVersions(controller);
            if (versions.Count > 0)
            {
                // Only this controller's own versions are written here; the library gathers
                // versions from every controller of the same name and also sends
                // api-deprecated-versions.
                response.Headers.TryAddWithoutValidation("api-supported-versions", string.Join(", ", versions.OrderBy(v => v).Select(v => v.ToString())));
            }
        }
    }
}
