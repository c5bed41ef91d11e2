// Stand-in for Microsoft.Owin's QueryString (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    public struct QueryString
    {
        /// <param name="value">The query without its leading '?'.</param>
        public QueryString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public bool HasValue => !string.IsNullOrEmpty(Value);

        public override string ToString() => HasValue ? "?" + Value : string.Empty;
    }
}
