// Stand-in for the version parsing of Asp.Versioning.WebApi (the package is not served).
namespace Asp.Versioning
{
    using System.Globalization;

    /// <summary>Parses "major[.minor]" URL versions (an optional leading "v") into <see cref="ApiVersion"/>.</summary>
    internal static class ApiVersionText
    {
        public static bool TryParse(string text, out ApiVersion version)
        {
            version = null;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            text = text.Trim();
            if (text[0] == 'v' || text[0] == 'V')
            {
                text = text.Substring(1);
            }

            // Only major or major.minor digits pass here; the library also parses group dates and
            // status suffixes like 1.0-beta.
            var parts = text.Split('.');
            if (parts.Length > 2
                || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out var major))
            {
                return false;
            }

            int? minor = null;
            if (parts.Length == 2)
            {
                if (!int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out var m))
                {
                    return false;
                }

                minor = m;
            }

            version = new ApiVersion(major, minor);
            return true;
        }
    }
}
