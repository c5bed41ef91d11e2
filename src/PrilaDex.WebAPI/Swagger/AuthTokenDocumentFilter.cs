/*
 * Rewrites the Swagger document's GET operation for /api/Sessions/OpenNewSession so that its
 * parameter list holds exactly two entries: a required Authorization header and a required
 * deviceName query value, each with a prefilled default.
 */
using Swashbuckle.Swagger;
using System.Collections.Generic;
using System.Web.Http.Description;

namespace PrilaDex.WebAPI.Swagger
{
    class AuthTokenDocumentFilter : IDocumentFilter
    {
        public void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer)
        {
            if(swaggerDoc == null)
                return;
            // Only this one path is touched; if the document has no such path, it is left as it
            // was.
            if (!swaggerDoc.paths.TryGetValue("/api/Sessions/OpenNewSession", out var path))
                return;

            var operation = path.get;
            var parametres = new List<Parameter>();

            parametres.Add(new Parameter
            {
                type = "string",
                name = "Authorization",
                required = true,
                @in = "header",
                @default = "Application XXXX"
            });

            parametres.Add(new Parameter
            {
                type = "string",
                name = "deviceName",
                required = true,
                @in = "query",
                @default = "test"
            });
            // The list replaces the operation's existing parameters outright, so any parameters
            // generated from the action signature no longer appear.
            operation.parameters = parametres;
            // path.get is the same object as operation, so this sets JSON as the consumed type of
            // that one GET.
            path.get.consumes = new List<string>{ "application/json" };
        }
    }
}
