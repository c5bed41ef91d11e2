// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.Response.
namespace Swashbuckle.Swagger
{
    public partial class Response
    {
        public string description;

        public Schema schema;
    }
}
