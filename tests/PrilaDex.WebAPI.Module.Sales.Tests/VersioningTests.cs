/*
 * Builds an in-memory Web API configuration with attribute routes, two inline route constraints
 * and API versioning. It then routes one request per case and asserts which controller type the
 * controller selector picks. No server or HTTP call is involved: routing and selection run
 * directly on the request message.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Routing;
using Asp.Versioning;
using Asp.Versioning.Routing;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Routing;
using Xunit;

namespace PrilaDex.WebAPI.Module.Sales.Tests
{
    public class VersioningTests
    {
        /// <summary>Routes and versioning as the server's Startup configures them; the selector picks the controller of the requested version.</summary>
        [Theory]
        [InlineData("api/v2026.0/Sales/7", typeof(Controllers.SalesController))]
        [InlineData("api/v2026.1/Sales/7", typeof(Controllers.V2026_1.SalesController))]
        [InlineData("api/v2026/SalesIssue/New/true", typeof(Controllers.SalesIssueController))]
        [InlineData("api/v2026.1/SalesIssue/New/true", typeof(Controllers.V2026_1.SalesIssueController))]
        [InlineData("api/v2.0/SalesDimensions/Positions?documentId=7", typeof(Controllers.SalesDimensions2Controller))]
        [InlineData("api/v2025.2/SalesDimensions/7", typeof(Controllers.SalesDimensionsController))]
        public void EachControllerServesItsOwnApiVersion(string path, System.Type expected)
        {
            var config = new HttpConfiguration();
            var constraints = new DefaultInlineConstraintResolver();
            // Registers the constraint names that route templates may use inline. The enum
            // constraint is keyed by the enum type's name.
            constraints.ConstraintMap.Add("apiVersion", typeof(ApiVersionRouteConstraint));
            constraints.ConstraintMap.Add(nameof(IssueInvoiceKind), typeof(EnumRouteConstraint<IssueInvoiceKind>));
            config.MapHttpAttributeRoutes(constraints, new WebApiCustomDirectRouteProvider());
            // 2026.0 is the version used when a request carries none.
            config.AddApiVersioning(o => { o.DefaultApiVersion = new ApiVersion(2026.0); o.AssumeDefaultVersionWhenUnspecified = true; });
            // Attribute routes are mapped only when the configuration is initialised, so
            // config.Routes lacks them until this call.
            config.EnsureInitialized();

            // Paths containing /New/ are sent as POST and all others as GET, because attribute
            // route matching also checks the action's HTTP method.
            var method = path.Contains("/New/") ? HttpMethod.Post : HttpMethod.Get;
            var request = new HttpRequestMessage(method, "http://localhost/" + path);
            request.SetConfiguration(config);
            // The selector reads the matched route from the request's route data, so the route
            // data must be set before SelectController.
            request.SetRouteData(config.Routes.GetRouteData(request));

            var selected = config.Services.GetHttpControllerSelector().SelectController(request);

            Assert.Equal(expected, selected.ControllerType);
        }
    }
}
