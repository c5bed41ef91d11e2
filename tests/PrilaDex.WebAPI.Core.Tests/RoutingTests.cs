/*
 * Checks two request-side pieces of the Web API layer through an in-memory HttpServer, so no
 * network is used. It verifies that WebApiRoute attributes on a probe controller produce both
 * unversioned and versioned attribute routes, and that DynamicFilterCriteriaModelBinder turns a
 * JSON body with nested filter groups into DynamicFilterCriteriaModel objects.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Routing;
using Asp.Versioning;
using Asp.Versioning.Routing;
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.Models;
using Newtonsoft.Json.Linq;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.Interface.Attributes;
using Xunit;

namespace PrilaDex.WebAPI.Core.Tests
{
    [ControllerName("Probe")]
    public class RouteProbeController : ApiController
    {
        /// <summary>
        /// With two route attributes on one action, the same Get answers at api/Probe and at a
        /// versioned path such as api/v2026.0/Probe.
        /// </summary>
        [HttpGet]
        [WebApiRoute()]
        [WebApiRoute(assignVersion: true)]
        public string Get() => "root";

        /// <summary>
        /// The first template has no id segment, so id is bound from the query string (?id=5); the
        /// versioned template takes it from the path.
        /// </summary>
        [HttpGet]
        [WebApiRoute("Item", false, true)]
        [WebApiRoute("Item/{id:int}", true, true)]
        public int Item(int id) => id;
    }

    public class RoutingTests
    {
        [Fact]
        public async Task WebApiRoute_BuildsUnversionedAndVersionedRoutes()
        {
            var config = new HttpConfiguration();
            var resolver = new DefaultInlineConstraintResolver();
            // The apiVersion inline constraint is mapped before MapHttpAttributeRoutes builds the
            // routes; versioned segments then match v2025.1 but not vX, which gets 404.
            resolver.ConstraintMap.Add("apiVersion", typeof(ApiVersionRouteConstraint));
            config.MapHttpAttributeRoutes(resolver);
            using (var client = new HttpClient(new HttpServer(config)))
            {
                // A string result comes back JSON-encoded, hence the quotes around root, while
                // integers come back bare.
                Assert.Equal("\"root\"", await client.GetStringAsync("http://localhost/api/Probe"));
                Assert.Equal("\"root\"", await client.GetStringAsync("http://localhost/api/v2026.0/Probe"));
                Assert.Equal("5", await client.GetStringAsync("http://localhost/api/Probe/Item?id=5"));
                Assert.Equal("7", await client.GetStringAsync("http://localhost/api/v2025.1/Probe/Item/7"));
                Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("http://localhost/api/vX/Probe/Item/7")).StatusCode);
            }
        }

        [Fact]
        public void FilterBinder_ParsesNestedFilterGroups()
        {
            var body = JObject.Parse(@"{ ""pageNumber"": 1, ""filters"": [
                { ""columnName"": ""Kod"", ""operator"": ""Equal"", ""value"": ""ABC"" },
                { ""columnName"": """", ""operator"": ""Multiple"", ""value"": { ""filters"": [ { ""columnName"": ""Nazwa"", ""operator"": ""Equal"", ""value"": ""X"" } ] } } ] }");

            // The entry with operator Multiple and an empty column name carries its own filters
            // object, which the binder returns as a nested criteria model with operator Filter.
            var criteria = new DynamicFilterCriteriaModelBinder().ParseDynamicFilterCriteria(body);

            Assert.Equal(2, criteria.Filters.Count);
            Assert.Equal("ABC", criteria.Filters[0].Value);
            Assert.Equal(OperatorValueEnum.Filter, criteria.Filters[1].Operator);
            var nested = Assert.IsType<DynamicFilterCriteriaModel>(criteria.Filters[1].Value);
            Assert.Equal("Nazwa", nested.Filters[0].ColumnName);
        }
    }
}
