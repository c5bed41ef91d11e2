// Stand-in for Asp.Versioning.WebApi's ApiVersionRouteConstraint (the package is not served).
namespace Asp.Versioning.Routing
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Web.Http.Routing;

    /// <summary>The "apiVersion" inline route constraint: the segment must be a valid API version (e.g. 2026.1).</summary>
    public sealed class ApiVersionRouteConstraint : IHttpRouteConstraint
    {
        public bool Match(HttpRequestMessage request, IHttpRoute route, string parameterName, IDictionary<string, object> values, HttpRouteDirection routeDirection)
        {
            if (string.IsNullOrEmpty(parameterName) || values == null || !values.TryGetValue(parameterName, out var value))
            {
                return false;
            }

            if (routeDirection == HttpRouteDirection.UriGeneration)
            {
                return value != null;
            }

            return ApiVersionText.TryParse(value as string, out _);
        }
    }
}
