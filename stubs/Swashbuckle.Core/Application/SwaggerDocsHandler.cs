// Stand-in for Swashbuckle.Core: Swashbuckle.Application.SwaggerDocsHandler (answers the swagger JSON).
namespace Swashbuckle.Application
{
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Http;
    using Newtonsoft.Json;
    using Swashbuckle.Swagger;

    public class SwaggerDocsHandler : HttpMessageHandler
    {
        private readonly SwaggerDocsConfig _config;

        public SwaggerDocsHandler(SwaggerDocsConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// Builds a new document on every call and ignores any API version in the route, unlike
        /// Swashbuckle, which picks the document for the requested version.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var apiExplorer = request.GetConfiguration().Services.GetApiExplorer();
            var generator = new SwaggerGenerator(apiExplorer, _config.Info,
                _config.DocumentFilters.Select(f => f()).ToList(),
                _config.OperationFilters.Select(f => f()).ToList());
            var document = generator.GetSwagger(request.RequestUri.GetLeftPart(System.UriPartial.Authority));
            var json = JsonConvert.SerializeObject(document, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Formatting.Indented,
            });
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json"),
                RequestMessage = request,
            });
        }
    }
}
