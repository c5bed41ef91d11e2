/*
 * Abstract base describing a running application process: identifiers, login, process id,
 * processing timestamps and status flags. All of these have protected setters, so only derived
 * classes fill them. A static method also supplies the catalogue of feature flags the application
 * knows.
 */
using PrilaDex.WebAPI.Base.Enums;
using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Base.Objects
{
    public abstract class ApplicationInformation
    {
        public Guid Id { get; protected set; }
        public string Login { get; protected set; }
        public Guid AppGuid { get; protected set; }
        public string ProcessName { get; protected set; }

        public int ProcessId { get; protected set; }
        public DateTime StartProcessing { get; protected set; }
        public DateTime LastProcessing { get; protected set; }
        public bool IsRunning { get; protected set; }
        public bool IsProcessing { get; protected set; }
        public bool HasFaultyCom { get; protected set; }

        /// <summary>
        /// Builds a new list on each call, so callers may change IsEnabled or Visible on the items
        /// without affecting later calls. Items come in a fixed order, Entity Framework then
        /// Serilog, with IsEnabled left at the enum's default value and ids taken from
        /// FeaturesGuids.
        /// </summary>
        public static List<FeatureFlag> GetFeatureFlagsDefinitions()
        {
            var result = new List<FeatureFlag>();

            result.Add(new FeatureFlag
            {
                Id = FeaturesGuids.EntityFrameworkGuid,
                Name = "Entity Framework",
                ReleaseDate = "Od wersji 2025.1",
                Description = $"Włącz nowy Entity Framework jako system połączeń z bazą danych w aplikacji.{Environment.NewLine}Jest to technologia która ma na celu poprawę jakości, efektywności i{Environment.NewLine}bezpieczeństwa WebApi.{Environment.NewLine}https://learn.microsoft.com/en-us/ef/"
            });

            result.Add(new FeatureFlag
            {
                Id = FeaturesGuids.SerilogGuid,
                Name = "Serilog",
                ReleaseDate = "Od wersji 2026.0",
                Description = $"Włącz nowy Serilog jako logger.{Environment.NewLine}Serilog to prosta i potężna technologia logowania{Environment.NewLine}która zapewnia duże możliwości dostosowania i modułowość.{Environment.NewLine}Umożliwia korzystanie z integracji w formie pluginów ładowanych z folderu Modules/LogSinks {Environment.NewLine}https://serilog.net/"
            });

            return result;
        }
    }
}
