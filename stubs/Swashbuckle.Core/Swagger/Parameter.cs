// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.Parameter.
using Newtonsoft.Json;

namespace Swashbuckle.Swagger
{
    public partial class Parameter : PartialSchema
    {
        [JsonProperty("$ref")]
        public string @ref;

        public string name;

        public string @in;

        public string description;

        public bool? required;

        public Schema schema;
    }
}
