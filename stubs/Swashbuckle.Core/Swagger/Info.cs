// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.Info.
namespace Swashbuckle.Swagger
{
    public partial class Info
    {
        public string version;

        public string title;

        public string description;
    }
}
