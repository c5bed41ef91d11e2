using System;
using System.IO;
using PrilaDex.WebAPI.Configurator.Interfaces;

namespace PrilaDex.WebAPI.Configurator.Services
{
    /// <summary>
    /// Domyślna lokalizacja folderu instalacji Lorvomex SERP: folder Lorvomex\SERP w Program Files, jeżeli istnieje
    /// </summary>
    public class HmInstallPath : IHmInstallPath
    {
        public string Get()
        {
            // The 32-bit Program Files folder is tried before the native one, and the first
            // existing Lorvomex\SERP folder wins. Returns an empty string when neither exists.
            foreach (var programFiles in new[] { Environment.SpecialFolder.ProgramFilesX86, Environment.SpecialFolder.ProgramFiles })
            {
                var root = Environment.GetFolderPath(programFiles);
                // GetFolderPath returns an empty string for a folder that is unavailable on this
                // system.
                if (string.IsNullOrEmpty(root))
                {
                    continue;
                }
                var path = Path.Combine(root, "Lorvomex", "SERP");
                if (Directory.Exists(path))
                {
                    return path;
                }
            }
            return string.Empty;
        }
    }
}
