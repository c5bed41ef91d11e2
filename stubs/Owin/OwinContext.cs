// Stand-in for Microsoft.Owin's OwinContext (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class OwinContext : IOwinContext
    {
        public OwinContext()
        {
            Request = new OwinRequest();
            Response = new OwinResponse();
        }

        public IOwinRequest Request { get; }

        public IOwinResponse Response { get; }

        /// <summary>
        /// Environment is a separate, empty dictionary that is not backed by Request and Response,
        /// unlike Microsoft.Owin, where those properties read and write owin.* keys in it.
        /// </summary>
        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>(StringComparer.Ordinal);
    }

    public class OwinRequest : IOwinRequest
    {
        public string Method { get; set; } = "GET";

        public string Scheme { get; set; } = "http";

        public HostString Host { get; set; }

        public PathString PathBase { get; set; }

        public PathString Path { get; set; }

        public QueryString QueryString { get; set; }

        public Uri Uri => new Uri($"{Scheme}://{Host.Value}{PathBase.Value}{Path.Value}{QueryString}");

        public IHeaderDictionary Headers { get; } = new HeaderDictionary();

        public Stream Body { get; set; } = Stream.Null;

        public string RemoteIpAddress { get; set; }
    }

    public class OwinResponse : IOwinResponse
    {
        public int StatusCode { get; set; } = 200;

        public string ReasonPhrase { get; set; }

        public IHeaderDictionary Headers { get; } = new HeaderDictionary();

        public Stream Body { get; set; } = new MemoryStream();
    }

    public struct HostString
    {
        public HostString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value ?? string.Empty;
    }
}
