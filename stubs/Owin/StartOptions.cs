// Stand-in for Microsoft.Owin.Hosting's StartOptions (Microsoft.Owin.Hosting is not served).
namespace Microsoft.Owin.Hosting
{
    using System.Collections.Generic;

    public class StartOptions
    {
        public StartOptions()
        {
        }

        public StartOptions(string url)
        {
            Urls.Add(url);
        }

        public IList<string> Urls { get; } = new List<string>();
    }
}
