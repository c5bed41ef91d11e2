// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.Operation.
using System.Collections.Generic;

namespace Swashbuckle.Swagger
{
    public partial class Operation
    {
        public IList<string> tags;

        public string summary;

        public string description;

        public string operationId;

        public IList<string> consumes;

        public IList<string> produces;

        public IList<Parameter> parameters;

        public IDictionary<string, Response> responses;

        public bool? deprecated;
    }
}
