// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.PartialSchema.
using System.Collections.Generic;

namespace Swashbuckle.Swagger
{
    public partial class PartialSchema
    {
        public string type;

        public string format;

        public PartialSchema items;

        public string collectionFormat;

        public object @default;

        public IList<object> @enum;
    }
}
