// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.SchemaRegistry (definitions collected while the document is built).
using System.Collections.Generic;

namespace Swashbuckle.Swagger
{
    public partial class SchemaRegistry
    {
        public SchemaRegistry()
        {
            Definitions = new Dictionary<string, Schema>();
        }

        public IDictionary<string, Schema> Definitions { get; private set; }
    }
}
