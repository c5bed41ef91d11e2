using System;
using System.IO;

namespace PrilaDex.WebAPI.Core.Helpers
{
    /// <summary>
    /// Helper ułatwiający zarządzanie konfiguracją dla modułu WebApi
    /// </summary>
    public sealed class ConfigurationHelper
    {
        /// <summary>
        /// Lazy builds the single instance once, on first access to Instance, and is thread-safe.
        /// </summary>
        private static readonly Lazy<ConfigurationHelper> lazy =
            new Lazy<ConfigurationHelper>(() => new ConfigurationHelper());

        /// <summary>
        /// Instancja singleton
        /// </summary>
        public static ConfigurationHelper Instance { get { return lazy.Value; } }

        /// <summary>
        /// Pełna ścieżka do pliku konfiguracyjnego
        /// </summary>
        public readonly string ConfigurationFileFullPath;

        /// <summary>
        /// Nazwa pliku konfiguracyjnego tworzonego dynamicznie na bazie obiektu <see cref="Sage.WebAPI.Base.SettingsReader.GetSettings"/>"/>
        /// </summary>
        public readonly string ConfigurationFileName = "WebAPI.config";

        private ConfigurationHelper()
        {
            // Field initializers run before this body, so ConfigurationFileName is already set
            // here. The path is fixed once and later directory changes are not tracked.
            ConfigurationFileFullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationFileName);
        }
    }
}
