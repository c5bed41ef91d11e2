// Stand-in for Microsoft.Owin's IOwinContext (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    using System.Collections.Generic;

    public interface IOwinContext
    {
        IOwinRequest Request { get; }

        IOwinResponse Response { get; }

        IDictionary<string, object> Environment { get; }
    }
}
