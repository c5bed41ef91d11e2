// Stand-in for Microsoft.Owin's IOwinRequest (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    using System;
    using System.IO;

    /// <summary>
    /// Declares only part of Microsoft.Owin's IOwinRequest: Scheme, Host, PathBase, Cookies and
    /// other members are absent here.
    /// </summary>
    public interface IOwinRequest
    {
        string Method { get; set; }

        PathString Path { get; set; }

        QueryString QueryString { get; set; }

        Uri Uri { get; }

        IHeaderDictionary Headers { get; }

        Stream Body { get; set; }

        string RemoteIpAddress { get; set; }
    }
}
