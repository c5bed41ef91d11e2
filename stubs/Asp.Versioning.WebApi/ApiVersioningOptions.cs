// Stand-in for Asp.Versioning.WebApi's ApiVersioningOptions (the package is not served).
namespace Asp.Versioning
{
    /// <summary>Options of the API versioning set up by <c>HttpConfiguration.AddApiVersioning</c>.</summary>
    public class ApiVersioningOptions
    {
        public ApiVersion DefaultApiVersion { get; set; } = ApiVersion.Default;

        public bool AssumeDefaultVersionWhenUnspecified { get; set; }

        public bool ReportApiVersions { get; set; }

        /// <summary>Name of the route parameter holding the version in the URL (constraint "apiVersion").</summary>
        public string RouteParameter { get; set; } = "apiVersion";
    }
}
