// Stand-in for Swashbuckle.Core: Swashbuckle.Application.SwaggerDocsConfig (the members the server calls).
namespace Swashbuckle.Application
{
    using System;
    using System.Collections.Generic;
    using Swashbuckle.Swagger;

    public class SwaggerDocsConfig
    {
        internal Info Info { get; private set; } = new Info { version = "v1", title = "API" };

        internal IList<Func<IDocumentFilter>> DocumentFilters { get; } = new List<Func<IDocumentFilter>>();

        internal IList<Func<IOperationFilter>> OperationFilters { get; } = new List<Func<IOperationFilter>>();

        /// <summary>
        /// Returns nothing in this stub, unlike Swashbuckle, which returns an InfoBuilder for
        /// setting further document details.
        /// </summary>
        public void SingleApiVersion(string version, string title)
        {
            Info = new Info { version = version, title = title };
        }

        public void DocumentFilter<TFilter>() where TFilter : IDocumentFilter, new()
        {
            DocumentFilters.Add(() => new TFilter());
        }

        public void OperationFilter<TFilter>() where TFilter : IOperationFilter, new()
        {
            OperationFilters.Add(() => new TFilter());
        }
    }
}
