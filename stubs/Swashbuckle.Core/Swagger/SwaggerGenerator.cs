// Stand-in for Swashbuckle.Core: Swashbuckle.Swagger.SwaggerGenerator (the document built from Web API's ApiExplorer).
namespace Swashbuckle.Swagger
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http.Description;

    public class SwaggerGenerator
    {
        private readonly IApiExplorer _apiExplorer;
        private readonly Info _info;
        private readonly IEnumerable<IDocumentFilter> _documentFilters;
        private readonly IEnumerable<IOperationFilter> _operationFilters;

        public SwaggerGenerator(IApiExplorer apiExplorer, Info info, IEnumerable<IDocumentFilter> documentFilters, IEnumerable<IOperationFilter> operationFilters)
        {
            _apiExplorer = apiExplorer;
            _info = info;
            _documentFilters = documentFilters ?? Enumerable.Empty<IDocumentFilter>();
            _operationFilters = operationFilters ?? Enumerable.Empty<IOperationFilter>();
        }

        public SwaggerDocument GetSwagger(string rootUrl)
        {
            var schemaRegistry = new SchemaRegistry();
            var uri = new Uri(rootUrl);
            var document = new SwaggerDocument
            {
                info = _info,
                host = uri.Authority,
                basePath = "/",
                schemes = new List<string> { uri.Scheme },
                paths = new SortedDictionary<string, PathItem>(StringComparer.Ordinal),
                definitions = schemaRegistry.Definitions,
            };

            foreach (var apiDescription in _apiExplorer.ApiDescriptions)
            {
                var path = "/" + apiDescription.RelativePath.Split('?')[0];
                if (!document.paths.TryGetValue(path, out var pathItem))
                {
                    pathItem = new PathItem();
                    document.paths[path] = pathItem;
                }

                var operation = CreateOperation(apiDescription);
                switch (apiDescription.HttpMethod.Method.ToLowerInvariant())
                {
                    // A second action with the same path and method is silently dropped in favour
                    // of the first; Swashbuckle instead throws unless ResolveConflictingActions is
                    // configured.
                    case "get": pathItem.get = pathItem.get ?? operation; break;
                    case "put": pathItem.put = pathItem.put ?? operation; break;
                    case "post": pathItem.post = pathItem.post ?? operation; break;
                    case "delete": pathItem.delete = pathItem.delete ?? operation; break;
                    case "options": pathItem.options = pathItem.options ?? operation; break;
                    case "head": pathItem.head = pathItem.head ?? operation; break;
                    case "patch": pathItem.patch = pathItem.patch ?? operation; break;
                }

                foreach (var filter in _operationFilters)
                {
                    filter.Apply(operation, schemaRegistry, apiDescription);
                }
            }

            foreach (var filter in _documentFilters)
            {
                filter.Apply(document, schemaRegistry, _apiExplorer);
            }

            return document;
        }

        private static Operation CreateOperation(ApiDescription apiDescription)
        {
            var action = apiDescription.ActionDescriptor;
            var controllerName = action.ControllerDescriptor.ControllerName;
            return new Operation
            {
                tags = new List<string> { controllerName },
                operationId = controllerName + "_" + action.ActionName,
                description = apiDescription.Documentation,
                produces = new List<string> { "application/json", "text/json" },
                parameters = apiDescription.ParameterDescriptions
                    .Where(p => p.Source != ApiParameterSource.Unknown || p.ParameterDescriptor != null)
                    .Select(p => CreateParameter(p, apiDescription.RelativePath))
                    .ToList(),
                responses = new Dictionary<string, Response> { ["200"] = new Response { description = "OK" } },
                deprecated = action.ControllerDescriptor.ControllerType.IsDefined(typeof(ObsoleteAttribute), true) ? true : (bool?)null,
            };
        }

        private static Parameter CreateParameter(ApiParameterDescription description, string relativePath)
        {
            var type = description.ParameterDescriptor?.ParameterType ?? typeof(string);
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            var parameter = new Parameter
            {
                name = description.Name,
                description = description.Documentation,
                required = description.ParameterDescriptor != null && !description.ParameterDescriptor.IsOptional && Nullable.GetUnderlyingType(type) == null,
            };

            if (description.Source == ApiParameterSource.FromBody)
            {
                parameter.@in = "body";
                // A body parameter becomes a bare object with the type name in its description,
                // unlike Swashbuckle, which adds a $ref to a definition in the SchemaRegistry.
                parameter.schema = new Schema { type = "object", description = underlying.Name };
                return parameter;
            }

            parameter.@in = relativePath.Split('?')[0].IndexOf("{" + description.Name, StringComparison.OrdinalIgnoreCase) >= 0 ? "path" : "query";
            MapSimpleType(underlying, parameter);
            return parameter;
        }

        private static void MapSimpleType(Type type, PartialSchema schema)
        {
            if (type.IsEnum)
            {
                schema.type = "string";
                schema.@enum = Enum.GetNames(type).Cast<object>().ToList();
            }
            else if (type == typeof(int) || type == typeof(short) || type == typeof(byte))
            {
                schema.type = "integer";
                schema.format = "int32";
            }
            else if (type == typeof(long))
            {
                schema.type = "integer";
                schema.format = "int64";
            }
            else if (type == typeof(bool))
            {
                schema.type = "boolean";
            }
            else if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
            {
                schema.type = "number";
                schema.format = type == typeof(float) ? "float" : "double";
            }
            else if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
            {
                schema.type = "string";
                schema.format = "date-time";
            }
            else if (type == typeof(Guid))
            {
                schema.type = "string";
                schema.format = "uuid";
            }
            else if (type.IsArray || (type != typeof(string) && typeof(System.Collections.IEnumerable).IsAssignableFrom(type)))
            {
                schema.type = "array";
                // Array items are always typed as string, whereas Swashbuckle maps the element
                // type.
                schema.items = new PartialSchema { type = "string" };
            }
            else
            {
                schema.type = "string";
            }
        }
    }
}
