// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.SwaggerDocument (Swagger 2.0 document model).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Swashbuckle.Swagger
{
    public partial class SwaggerDocument
    {
        public readonly string swagger = "2.0";

        public Info info;

        public string host;

        public string basePath;

        public IList<string> schemes;

        public IList<string> consumes;

        public IList<string> produces;

        public IDictionary<string, PathItem> paths;

        public IDictionary<string, Schema> definitions;

        public IList<IDictionary<string, IEnumerable<string>>> security;

        [JsonExtensionData]
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }
}
