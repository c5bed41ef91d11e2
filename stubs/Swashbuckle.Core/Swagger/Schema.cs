// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.Schema.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Swashbuckle.Swagger
{
    public partial class Schema
    {
        [JsonProperty("$ref")]
        public string @ref;

        public string format;

        public string description;

        public string type;

        public IList<object> @enum;

        public Schema items;

        public IDictionary<string, Schema> properties;

        public IList<string> required;
    }
}
