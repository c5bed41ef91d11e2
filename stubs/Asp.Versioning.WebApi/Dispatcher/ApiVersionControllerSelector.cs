// Stand-in for Asp.Versioning.WebApi's ApiVersionControllerSelector (the package is not served).
namespace Asp.Versioning.Dispatcher
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Controllers;
    using System.Web.Http.Dispatcher;
    using System.Web.Http.Routing;

    /// <summary>
    /// Picks, among the attribute-route candidates of same-named controllers, the controller whose [ApiVersion]
    /// holds the requested version (URL segment "apiVersion", else the default version); an unsupported version
    /// answers 400 with the error code "UnsupportedApiVersion".
    /// </summary>
    public class ApiVersionControllerSelector : DefaultHttpControllerSelector
    {
        private const string SubRoutesKey = "MS_SubRoutes";
        private const string ActionsKey = "actions";
        public const string RequestedApiVersionKey = "MS_RequestedApiVersion";

        private readonly ApiVersioningOptions _options;
        private readonly HttpConfiguration _configuration;
        private readonly object _mappingLock = new object();
        private IDictionary<string, HttpControllerDescriptor> _mapping;

        public ApiVersionControllerSelector(HttpConfiguration configuration, ApiVersioningOptions options)
            : base(configuration)
        {
            _configuration = configuration;
            _options = options ?? new ApiVersioningOptions();
        }

        /// <summary>
        /// The mapping attribute routing reads: the default one, plus the same-named controllers (other API versions)
        /// that the default selector leaves out as duplicates, each under its full type name.
        /// </summary>
        public override IDictionary<string, HttpControllerDescriptor> GetControllerMapping()
        {
            lock (_mappingLock)
            {
                if (_mapping != null)
                {
                    return _mapping;
                }

                var mapping = new Dictionary<string, HttpControllerDescriptor>(base.GetControllerMapping(), StringComparer.OrdinalIgnoreCase);
                var mapped = new HashSet<Type>(mapping.Values.Select(d => d.ControllerType));
                var services = _configuration.Services;
                foreach (var type in services.GetHttpControllerTypeResolver().GetControllerTypes(services.GetAssembliesResolver()))
                {
                    if (!mapped.Contains(type))
                    {
                        var name = type.Name.EndsWith(ControllerSuffix, StringComparison.OrdinalIgnoreCase)
                            ? type.Name.Substring(0, type.Name.Length - ControllerSuffix.Length)
                            : type.Name;
                        mapping[type.FullName] = new HttpControllerDescriptor(_configuration, name, type);
                    }
                }

                return _mapping = mapping;
            }
        }

        public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
        {
            var routeData = request.GetRouteData();
            if (routeData?.Values != null
                && routeData.Values.TryGetValue(SubRoutesKey, out var value)
                && value is IEnumerable<IHttpRouteData> subRoutes)
            {
                var subRouteList = subRoutes.ToList();
                var controllers = subRouteList.SelectMany(GetActions).Select(a => a.ControllerDescriptor).Distinct().ToList();
                if (controllers.Count > 0)
                {
                    var requested = GetRequestedVersion(subRouteList, out bool fromUrl);
                    if (requested == null)
                    {
                        // A malformed version gets the UnsupportedApiVersion code here; the
                        // library reports it as InvalidApiVersion.
                        throw UnsupportedVersion(request, "Nieprawidłowa wersja API.");
                    }

                    request.Properties[RequestedApiVersionKey] = requested;
                    var chosen = controllers.Where(c => Supports(c, requested)).ToList();
                    // When no controller has the default version, this stub falls back to the
                    // newest one; the library's default version selector keeps the default version
                    // and answers 400.
                    if (chosen.Count == 0 && !fromUrl && _options.AssumeDefaultVersionWhenUnspecified)
                    {
                        // No controller of the default version: the newest version of the same name answers.
                        chosen = controllers.GroupBy(MaxVersion).OrderByDescending(g => g.Key).First().ToList();
                    }

                    if (chosen.Count == 0)
                    {
                        throw UnsupportedVersion(request, $"Wersja API '{requested}' nie jest obsługiwana przez zasób {request.RequestUri.AbsolutePath}.");
                    }

                    if (chosen.Count < controllers.Count)
                    {
                        routeData.Values[SubRoutesKey] = subRouteList
                            .Where(r => GetActions(r).Any(a => chosen.Contains(a.ControllerDescriptor)))
                            .ToArray();
                    }
                }
            }

            return base.SelectController(request);
        }

        private ApiVersion GetRequestedVersion(IEnumerable<IHttpRouteData> subRoutes, out bool fromUrl)
        {
            foreach (var subRoute in subRoutes)
            {
                if (subRoute.Values.TryGetValue(_options.RouteParameter, out var text) && text is string s)
                {
                    fromUrl = true;
                    return ApiVersionText.TryParse(s, out var version) ? version : null;
                }
            }

            fromUrl = false;
            return _options.DefaultApiVersion;
        }

        private static IEnumerable<HttpActionDescriptor> GetActions(IHttpRouteData routeData)
        {
            if (routeData?.Route?.DataTokens != null
                && routeData.Route.DataTokens.TryGetValue(ActionsKey, out var actions)
                && actions is IEnumerable<HttpActionDescriptor> descriptors)
            {
                return descriptors;
            }

            return Enumerable.Empty<HttpActionDescriptor>();
        }

        public static IReadOnlyList<ApiVersion> GetVersions(HttpControllerDescriptor controller)
            => controller.GetCustomAttributes<ApiVersionAttribute>(true).SelectMany(a => a.Versions).Distinct().ToList();

        private static ApiVersion MaxVersion(HttpControllerDescriptor controller)
            => GetVersions(controller).OrderByDescending(v => v).FirstOrDefault() ?? ApiVersion.Default;

        private static bool Supports(HttpControllerDescriptor controller, ApiVersion version)
        {
            var versions = GetVersions(controller);
            // A controller with no [ApiVersion] accepts any version here, whereas the library
            // treats such a controller as having only the default API version.
            return versions.Count == 0 || versions.Contains(version);
        }

        private static HttpResponseException UnsupportedVersion(HttpRequestMessage request, string message)
        {
            var response = request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                error = new { code = "UnsupportedApiVersion", message }
            });
            return new HttpResponseException(response);
        }
    }
}
