using System.Collections.Generic;
using System;
using System.Linq;
using System.Web.Http.Routing;

namespace PrilaDex.WebAPI.Interface.Attributes
{
    /// <summary>
    /// Trasa akcji Web API budowana względem nazwy kontrolera: "api/{Kontroler}[/{szablon}]" (trasa bez wersji)
    /// lub "api/v{apiVersion}/{Kontroler}[/{szablon}]" (trasa wersjonowana).
    /// <para>Trasa jest wersjonowana, gdy <c>hasDefault</c> (domyślnie true) albo <c>assignVersion</c>;
    /// konstruktor bez parametrów, <c>customName</c> i <c>routeTemplate</c> dają trasę bez wersji
    /// (parametry akcji przychodzą wtedy w zapytaniu).</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class WebApiRouteAttribute : Attribute, IDirectRouteFactory
    {
        public const string RoutePrefix = "api";
        public const string VersionSegment = "v{apiVersion:apiVersion}";
        public const string TrailingSegments = "{*trailingSegments}";

        /// <summary>Trasa bez wersji na katalogu kontrolera.</summary>
        public WebApiRouteAttribute()
        {
        }

        public WebApiRouteAttribute(bool hasDefault = true, bool isPublic = true, bool assignVersion = false, string customName = null,
            string routeTemplate = null, bool queryMode = true, bool tolerateTrailingRouteSegments = false,
            bool onlyDefaultDatabase = false, bool useLoginDomain = false)
        {
            Template = customName ?? routeTemplate;
            IsVersioned = assignVersion || (hasDefault && Template == null);
            TolerateTrailingRouteSegments = tolerateTrailingRouteSegments;
        }

        public WebApiRouteAttribute(string routeParameter, bool hasDefault = true, bool isPublic = true,
            bool onlyDefaultDatabase = false, bool useLoginDomain = false)
        {
            Template = routeParameter;
            IsVersioned = hasDefault;
        }

        /// <summary>Szablon trasy względem katalogu kontrolera.</summary>
        public string Template { get; }

        /// <summary>Czy trasa zawiera segment wersji API.</summary>
        public bool IsVersioned { get; }

        public bool TolerateTrailingRouteSegments { get; }

        /// <summary>Nazwa trasy (odczytywana jako MS_DirectRouteName).</summary>
        public string Name { get; set; }

        public RouteEntry CreateRoute(DirectRouteFactoryContext context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            var controller = context.Actions.FirstOrDefault()?.ControllerDescriptor;
            string prefix = !string.IsNullOrEmpty(context.Prefix)
                ? context.Prefix
                : RoutePrefix + "/" + (IsVersioned ? VersionSegment + "/" : string.Empty) + GetControllerName(controller);

            string template = prefix;
            if (!string.IsNullOrEmpty(Template))
                template += "/" + Template.Trim('/');
            if (TolerateTrailingRouteSegments)
                template += "/" + TrailingSegments;

            IDirectRouteBuilder builder = context.CreateBuilder(template);
            builder.Name = Name;
            // AdvancedApiController.GenerateUrl czyta nazwę trasy z DataTokens (linki stron).
            if (!string.IsNullOrEmpty(Name))
                builder.DataTokens = new Dictionary<string, object> { { "MS_DirectRouteName", Name } };
            return builder.Build();
        }

        /// <summary>
        /// Nazwa kontrolera z atrybutu ControllerName (Asp.Versioning), a bez niego nazwa z deskryptora.
        /// </summary>
        private static string GetControllerName(System.Web.Http.Controllers.HttpControllerDescriptor controller)
        {
            if (controller == null)
                return string.Empty;

            var nameAttribute = controller.ControllerType
                .GetCustomAttributes(true)
                .FirstOrDefault(a => a.GetType().Name == "ControllerNameAttribute");
            var name = nameAttribute?.GetType().GetProperty("Name")?.GetValue(nameAttribute) as string;

            return string.IsNullOrEmpty(name) ? controller.ControllerName : name;
        }
    }
}
