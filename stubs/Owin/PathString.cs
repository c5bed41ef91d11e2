// Stand-in for Microsoft.Owin's PathString (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    public struct PathString
    {
        public PathString(string value)
        {
            // A value not starting with '/' is stored as given here, unlike Microsoft.Owin, which
            // throws ArgumentException.
            Value = value;
        }

        public string Value { get; }

        public bool HasValue => !string.IsNullOrEmpty(Value);

        public override string ToString() => Value ?? string.Empty;
    }
}
