/*
 * Row model for a module's installed database version. ClassDefinition maps it to
 * WS_ModuleVersions, with the module GUID, its description, the version number and a nullable
 * modification time.
 */
using System;
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Objects
{
    /// <summary>
    /// Zainstalowana wersja bazy danych modułu (tabela dbo.WS_ModuleVersions).
    /// </summary>
    [ClassDefinition(TableName = "WS_ModuleVersions")]
    public class ModuleSQLVersionModel : IReadModel
    {
        public Guid ModuleGuid { get; set; }

        public string ModuleDescription { get; set; }

        public int Version { get; set; }

        public DateTime? ModifiedAt { get; set; }
    }
}
