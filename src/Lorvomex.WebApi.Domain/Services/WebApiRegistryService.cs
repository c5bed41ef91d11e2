/*
 * Reads web API settings from the single subkey under the WebAPI registry key in the 32-bit HKLM
 * view. These settings are the current install directory and the directory holding the previous
 * version's WebApi.config.
 */
using Microsoft.Win32;
using Lorvomex.WebApi.Domain.Interfaces;
using System.IO;
using System.Linq;

namespace Lorvomex.WebApi.Domain.Services
{
    public class WebApiRegistryService : IWebApiRegistryService
    {
        public bool IsPreviousConfigurationFileExists()
        {
            var filePath = GetPreviousConfigurationFilePath();

            return File.Exists(filePath);
        }
        public string GetPreviousConfigurationFilePath()
        {
            var installationDir = GetWebApiRegistryKeyValue("previousVersionDir");
            // If the value is missing, this is just "WebApi.config", a relative path that
            // File.Exists resolves against the current working directory.
            return Path.Combine(installationDir, "WebApi.config");
        }
        public string GetCurrentInstallationDir()
        {
            return GetWebApiRegistryKeyValue("InstallDir");
        }
        private string GetWebApiRegistryKeyValue(string subkeyName)
        {
            var webApiRegistryPath = "SOFTWARE\\WOW6432Node\\Lorvomex\\WebAPI";

            using (var registryKey = Registry.LocalMachine.OpenSubKey(webApiRegistryPath))
            {
                if (registryKey == null)
                {
                    return string.Empty;
                }

                // Zero subkeys and several subkeys both give empty, so a second registered install
                // makes every lookup return empty.
                if (registryKey.SubKeyCount != 1)
                {
                    return string.Empty;
                }

                var key = registryKey.GetSubKeyNames().First();
                var value = registryKey.OpenSubKey(key).GetValue(subkeyName);
                return value == null ? string.Empty : value.ToString();
            }
        }
    }
}
