// Part of the DevExpress XtraReports stand-in (DevExpress, not served): gives PdfSharpCore a TrueType font found on this machine (DejaVu Sans, Arial, or the first TTF).
using System;
using System.IO;
using System.Linq;
using PdfSharpCore.Fonts;

namespace DevExpress.XtraReports.Native
{
    internal sealed class SystemFontResolver : IFontResolver
    {
        private const string RegularFace = "Report#Regular";
        private const string BoldFace = "Report#Bold";

        private static readonly object Sync = new object();
        private static bool installed;

        private readonly string regularPath;
        private readonly string boldPath;

        private SystemFontResolver(string regularPath, string boldPath)
        {
            this.regularPath = regularPath;
            this.boldPath = boldPath ?? regularPath;
        }

        public string DefaultFontName => "Report";

        public static void Install()
        {
            lock (Sync)
            {
                if (installed)
                {
                    return;
                }
                installed = true;
                if (GlobalFontSettings.FontResolver is SystemFontResolver)
                {
                    return;
                }
                string fonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                string regular = FirstExisting(
                    "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
                    string.IsNullOrEmpty(fonts) ? null : Path.Combine(fonts, "arial.ttf"),
                    "/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf")
                    ?? FindAnyTrueType();
                string bold = FirstExisting(
                    "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf",
                    string.IsNullOrEmpty(fonts) ? null : Path.Combine(fonts, "arialbd.ttf"),
                    "/usr/share/fonts/truetype/liberation/LiberationSans-Bold.ttf");
                if (regular == null)
                {
                    throw new InvalidOperationException("No TrueType font found for the PDF export.");
                }
                GlobalFontSettings.FontResolver = new SystemFontResolver(regular, bold);
            }
        }

        /// <summary>
        /// familyName and isItalic are ignored: every face resolves to the one regular or bold file
        /// that Install found, so italic text prints upright and all text uses that one typeface.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(isBold ? BoldFace : RegularFace);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName == BoldFace ? boldPath : regularPath);
        }

        private static string FirstExisting(params string[] paths)
        {
            return paths.FirstOrDefault(p => p != null && File.Exists(p));
        }

        private static string FindAnyTrueType()
        {
            foreach (string dir in new[] { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) })
            {
                if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                {
                    string file = Directory.EnumerateFiles(dir, "*.ttf", SearchOption.AllDirectories).FirstOrDefault();
                    if (file != null) return file;
                }
            }
            return null;
        }
    }
}
