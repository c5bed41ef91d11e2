// Stand-in for Microsoft.Owin's HeaderDictionary (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Keeps its own case-insensitive store, whereas Microsoft.Owin's HeaderDictionary wraps a
    /// header dictionary passed to its constructor.
    /// </summary>
    public class HeaderDictionary : Dictionary<string, string[]>, IHeaderDictionary
    {
        public HeaderDictionary()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public string Get(string key) => TryGetValue(key, out var values) ? string.Join(",", values) : null;

        public void Append(string key, string value)
        {
            this[key] = TryGetValue(key, out var values) ? values.Concat(new[] { value }).ToArray() : new[] { value };
        }
    }
}
