// Stand-in for Microsoft.Owin's IHeaderDictionary (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    using System.Collections.Generic;

    public interface IHeaderDictionary : IDictionary<string, string[]>
    {
        string Get(string key);

        void Append(string key, string value);
    }
}
