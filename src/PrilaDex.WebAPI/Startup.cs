/*
 * OWIN startup that builds the Web API pipeline from a Unity container: routing with custom
 * constraints, API versioning, message handlers, Swagger and request/response logging. The
 * constructors resolve the logger and the settings right away, so the container must already
 * provide both.
 */
namespace PrilaDex.WebAPI;

using Asp.Versioning;
using Asp.Versioning.Routing;
using Base.Enums;
using Core.Interfaces;
using Middleware;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Owin;
using Routing;
using Swagger;
using Swashbuckle.Application;
using System.Web.Http;
using System.Web.Http.Routing;
using Unity;
using Versioning;

public class Startup
{
    private ILogger _logger;
    private IUnityContainer unityContainer;
    private ICommonSettingsProvider commonSettingsProvider;

    static Startup()
    {
        // This is the process-wide default for JsonConvert calls made without explicit settings,
        // set once when the class is first used.
        JsonConvert.DefaultSettings = () => new JsonSerializerSettings() { MaxDepth = 128 };
    }

    /// <summary>Wersja API przyjmowana, gdy żądanie jej nie podaje, i cel ApiVersionFallbackHandler.</summary>
    public const string DefaultApiVersion = "2026.0";

    public Startup() : this(UnityConfig.GetConfiguredUnityContainer())
    {
    }

    public Startup(IUnityContainer unityContainer)
    {
        this.unityContainer = unityContainer;
        _logger = unityContainer.Resolve<ILogger>();
        commonSettingsProvider = unityContainer.Resolve<ICommonSettingsProvider>();
    }

    public void Configuration(IAppBuilder app)
    {
        var config = new HttpConfiguration();
        config.DependencyResolver = new UnityResolver(unityContainer);

        var constraintResolver = new DefaultInlineConstraintResolver();
        // These registered names let route templates use {param:apiVersion} and
        // {param:IssueInvoiceKind}.
        constraintResolver.ConstraintMap.Add("apiVersion", typeof(ApiVersionRouteConstraint));
        constraintResolver.ConstraintMap.Add(nameof(IssueInvoiceKind), typeof(EnumRouteConstraint<IssueInvoiceKind>));
        config.MapHttpAttributeRoutes(constraintResolver, new WebApiCustomDirectRouteProvider());
        // Trasa, do której kontrolery modułów tworzą linki Created(...) przez Url.Link("DefaultApi", ...).
        config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });

        config.AddApiVersioning(options =>
        {
            // Invariant culture keeps the dot as the decimal separator, so "2026.0" parses to
            // 2026.0 under any machine culture.
            options.DefaultApiVersion = new ApiVersion(double.Parse(DefaultApiVersion, System.Globalization.CultureInfo.InvariantCulture));
            options.AssumeDefaultVersionWhenUnspecified = true;
            options.ReportApiVersions = true;
        });

        // Message handlers run in list order, so the session check sees each request before the
        // version fallback does.
        config.MessageHandlers.Add(unityContainer.Resolve<SessionCheckActivityHandler>());
        config.MessageHandlers.Add(new ApiVersionFallbackHandler(DefaultApiVersion));

        var swagger = config.EnableSwagger(c =>
        {
            c.SingleApiVersion("v1", "PrilaDex WebAPI");
            c.DocumentFilter<AuthTokenDocumentFilter>();
            c.OperationFilter<DescribeEnumMemberValuesFilter>();
        });
        // The Swagger document is always served, and only the browsable UI depends on this
        // setting.
        if (commonSettingsProvider.EnableSwaggerUI)
        {
            swagger.EnableSwaggerUi();
        }

        // The logging middleware is registered before UseWebApi, so it wraps the whole Web API
        // pipeline.
        app.UseRequestResponseLogging(unityContainer.Resolve<ILoggerFactory>());
        app.UseWebApi(config);
        _logger.LogDebug("Skonfigurowano potok HTTP WebAPI");
    }
}
