// Stand-in for Owin's IAppBuilder (the Owin package is not served).
namespace Owin
{
    using System.Collections.Generic;

    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        /// <summary>Adds a middleware: an <see cref="Microsoft.Owin.OwinMiddleware"/> type (built with next + args) or an instance of it.</summary>
        IAppBuilder Use(object middleware, params object[] args);

        object Build(System.Type returnType);
    }
}
