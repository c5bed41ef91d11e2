/*
 * Reads the InstallDir value for the highest-sorting version subkey in the 32-bit HKLM registry
 * view, returning empty when any key or value is missing.
 */
using Microsoft.Win32;
using Lorvomex.WebApi.Domain.Interfaces;
using System.Linq;

namespace Lorvomex.WebApi.Domain.Services
{
    public class HmInstallPath : IHmInstallPath
    {
        public string Get()
        {
            const string registryPath = "SOFTWARE\\WOW6432Node\\Sage\\Lorvomex ERP";

            using (var registryKey = Registry.LocalMachine.OpenSubKey(registryPath))
            {
                if (registryKey == null)
                {
                    return string.Empty;
                }

                // Names sort as text in descending order, so of "2023.1" and "2024.0" the latter
                // wins; with no subkeys the result is null.
                var latestVersion = registryKey.GetSubKeyNames()?.OrderByDescending(k => k).FirstOrDefault();
                if (latestVersion == null)
                {
                    return string.Empty;
                }

                var fullVersionPath = $"{registryPath}\\{latestVersion}\\HMF\\";
                var resultKey = Registry.LocalMachine.OpenSubKey(fullVersionPath);
                if (resultKey == null)
                {
                    return string.Empty;
                }

                // A missing InstallDir value yields empty rather than null.
                return resultKey.GetValue("InstallDir")?.ToString() ?? string.Empty;
            }
        }
    }
}
