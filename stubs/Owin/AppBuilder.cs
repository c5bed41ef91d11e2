// Stand-in for Microsoft.Owin's AppBuilder (Microsoft.Owin is not served): a chain of OwinMiddleware.
namespace Microsoft.Owin.Builder
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using global::Owin;

    public class AppBuilder : IAppBuilder
    {
        private readonly List<Func<OwinMiddleware, OwinMiddleware>> _middlewares = new List<Func<OwinMiddleware, OwinMiddleware>>();

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>(StringComparer.Ordinal);

        /// <summary>
        /// Only an OwinMiddleware type or a Func&lt;OwinMiddleware, OwinMiddleware&gt; is accepted
        /// here, while Katana's AppBuilder also takes other middleware shapes, such as AppFunc
        /// delegates and instances.
        /// </summary>
        public IAppBuilder Use(object middleware, params object[] args)
        {
            if (middleware is Type type)
            {
                if (!typeof(OwinMiddleware).IsAssignableFrom(type))
                {
                    throw new ArgumentException($"Typ {type.FullName} nie jest OwinMiddleware.", nameof(middleware));
                }

                _middlewares.Add(next => (OwinMiddleware)Activator.CreateInstance(type, new object[] { next }.Concat(args ?? new object[0]).ToArray()));
            }
            else if (middleware is Func<OwinMiddleware, OwinMiddleware> factory)
            {
                _middlewares.Add(factory);
            }
            else
            {
                throw new NotSupportedException($"Nieobsługiwany rodzaj middleware: {middleware?.GetType().FullName}.");
            }

            return this;
        }

        /// <summary>
        /// returnType is ignored and the OwinMiddleware chain is returned as it is, unlike Katana,
        /// which converts the pipeline to the requested type.
        /// </summary>
        public object Build(Type returnType) => Build();

        /// <summary>Builds the pipeline; the end of the chain answers 404.</summary>
        public OwinMiddleware Build()
        {
            OwinMiddleware next = new NotFoundMiddleware();
            for (int i = _middlewares.Count - 1; i >= 0; i--)
            {
                next = _middlewares[i](next);
            }

            return next;
        }

        private sealed class NotFoundMiddleware : OwinMiddleware
        {
            public NotFoundMiddleware()
                : base(null)
            {
            }

            public override Task Invoke(IOwinContext context)
            {
                context.Response.StatusCode = 404;
                return Task.CompletedTask;
            }
        }
    }
}
