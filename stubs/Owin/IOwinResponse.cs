// Stand-in for Microsoft.Owin's IOwinResponse (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    using System.IO;

    public interface IOwinResponse
    {
        int StatusCode { get; set; }

        string ReasonPhrase { get; set; }

        IHeaderDictionary Headers { get; }

        Stream Body { get; set; }
    }
}
