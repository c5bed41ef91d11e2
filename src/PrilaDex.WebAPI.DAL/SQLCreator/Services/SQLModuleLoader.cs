/*
 * Brings the database objects of the registered SQL modules up to date. For a module, GetScripts
 * reads the manifest resources named {SQLFilesNamespace}._NNN.*, groups them by NNN and sorts each
 * group by kind. InitializeDatabase then runs each missing version in ascending order: the
 * optional before hook, the resource scripts through IProcedureCreator, the module's ISQLCreator
 * steps for that version, and the after hook. The version is recorded after each version succeeds,
 * so a failed run resumes at the failed version next time. InitalizeDatabases picks the modules
 * from the Unity container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>
    /// Instaluje obiekty bazy danych zarejestrowanych modułów SQL (<see cref="ISQLModule"/>): dla każdej wersji
    /// od zainstalowanej+1 do <see cref="ISQLModule.DatabaseVersion"/> wykonuje zasoby {SQLFilesNamespace}._NNN.*
    /// i zapisuje wersję w <see cref="IModuleSQLVersionDataAdapter"/>.
    /// Zasoby "Scripts" nie są wykonywane automatycznie: moduł uruchamia je sam w <see cref="IBeforeAfterSqlInstallForVersion"/>.
    /// </summary>
    public class SQLModuleLoader
    {
        /// <summary>
        /// Run order of script kinds within one version. For example, tables come before views and
        /// procedures that use them, and data comes last. Unknown kinds sort after "Data".
        /// </summary>
        private static readonly string[] KindsOrder = { "Schemas", "Tables", "Types", "Functions", "Views", "Procedures", "Triggers", "Data" };
        /// <summary>
        /// For these kinds, resource entries named schema_name are dropped and recreated through
        /// ProcedureCreator.Create rather than just executed.
        /// </summary>
        private static readonly string[] ProgrammableKinds = { "Functions", "Views", "Procedures", "Triggers" };
        /// <summary>
        /// Resources of this kind are left out of GetScripts entirely.
        /// </summary>
        private const string ScriptsKind = "Scripts";

        private readonly IUnityContainer unityContainer;
        private readonly IModuleSQLVersionDataAdapter moduleSQLVersionDataAdapter;
        private readonly IProcedureCreator procedureCreator;
        private readonly ISQLHelper sqlHelper;
        private readonly ILogService logService;

        public SQLModuleLoader(IUnityContainer unityContainer, IModuleSQLVersionDataAdapter moduleSQLVersionDataAdapter,
            IProcedureCreator procedureCreator, ISQLHelper sqlHelper, ILogService logService)
        {
            this.unityContainer = unityContainer;
            this.moduleSQLVersionDataAdapter = moduleSQLVersionDataAdapter;
            this.procedureCreator = procedureCreator;
            this.sqlHelper = sqlHelper;
            this.logService = logService;
        }

        /// <summary>
        /// Aktualizuje bazę danych modułów programu (HM lub FK) i wszystkich modułów WebAPI, w kolejności rodzajów modułów.
        /// </summary>
        public void InitalizeDatabases(enumSQLModuleType type)
        {
            // Takes the modules of the requested type plus every module whose type is neither HM
            // nor FK. They are ordered by ascending enum value, so module kinds install in the
            // enum's order.
            var modules = unityContainer.ResolveAll<ISQLModule>()
                .Where(m => m.Type == type || (m.Type != enumSQLModuleType.HM && m.Type != enumSQLModuleType.FK))
                .OrderBy(m => m.Type)
                .ToList();

            foreach (var module in modules)
            {
                InitializeDatabase(module);
            }
        }

        /// <summary>
        /// Instaluje brakujące wersje bazy danych modułu.
        /// </summary>
        public void InitializeDatabase(ISQLModule module)
        {
            // For example, installed 0 and DatabaseVersion 1 runs only version 1, while installed
            // 1 returns at once with the up-to-date log.
            int installedVersion = moduleSQLVersionDataAdapter.GetVersion(module.ModuleGuid);
            if (installedVersion >= module.DatabaseVersion)
            {
                logService?.Info($"Baza danych modułu '{module.ModuleDescription}' jest aktualna (wersja {installedVersion}).");
                return;
            }

            // The resources are read once, before the loop. Versions without resources still run
            // their hooks and creators.
            var scripts = GetScripts(module);
            var beforeAfter = module as IBeforeAfterSqlInstallForVersion;
            // For example, installed 2 and DatabaseVersion 4 runs versions 3 and then 4.
            for (int version = installedVersion + 1; version <= module.DatabaseVersion; version++)
            {
                logService?.Info($"Instalacja wersji {version} bazy danych modułu '{module.ModuleDescription}'.");
                try
                {
                    beforeAfter?.BeforeInstallForVersion(version);

                    if (scripts.TryGetValue(version, out var versionScripts))
                    {
                        foreach (var script in versionScripts)
                        {
                            // Only entries of programmable kinds in .resources files get a Name.
                            // Everything else runs as plain batched SQL.
                            if (script.Name != null)
                            {
                                procedureCreator.Create(script.Schema, script.Name, script.Text);
                            }
                            else
                            {
                                procedureCreator.Execute(script.Text);
                            }
                        }
                    }

                    // A null Creators list is treated as empty. Only steps whose Version equals
                    // the current version run, after all of its scripts.
                    foreach (var creator in (module.Creators ?? new List<ISQLCreator>()).Where(c => c.Version == version))
                    {
                        creator.Create(sqlHelper);
                    }

                    beforeAfter?.AfterInstallForVersion(version);
                }
                catch (Exception e)
                {
                    // The error is logged with the version and then rethrown, so the later
                    // versions are not attempted and SetVersion is skipped for this one.
                    logService?.Error($"Błąd instalacji wersji {version} bazy danych modułu '{module.ModuleDescription}'.", e);
                    throw;
                }

                // Recorded per version rather than once at the end. If version 3 fails, version 2
                // stays recorded and the next start begins at 3.
                moduleSQLVersionDataAdapter.SetVersion(module.ModuleGuid, module.ModuleDescription, version);
            }
        }

        /// <summary>
        /// Skrypty modułu pogrupowane po wersji, w kolejności wykonania.
        /// </summary>
        internal static Dictionary<int, List<SqlScript>> GetScripts(ISQLModule module)
        {
            var result = new Dictionary<int, List<SqlScript>>();
            // For example, namespace "PrilaDex.WebAPI.DAL.SQLCreator.SQL.HMF" gives the prefix
            // "PrilaDex.WebAPI.DAL.SQLCreator.SQL.HMF._".
            var prefix = module.SQLFilesNamespace + "._";
            foreach (var resourceName in module.Assembly.GetManifestResourceNames().Where(n => n.StartsWith(prefix, StringComparison.Ordinal)))
            {
                // For "..._001.Procedures.resources", rest is "001.Procedures.resources", dot is 3
                // and the version parses to 1.
                var rest = resourceName.Substring(prefix.Length);
                var dot = rest.IndexOf('.');
                // Names with no dot, an empty version part or a non-numeric version part are
                // skipped.
                if (dot <= 0 || !int.TryParse(rest.Substring(0, dot), out var version))
                {
                    continue;
                }

                var fileName = rest.Substring(dot + 1);
                // The kind is the first dot-separated part of the file name. For example,
                // "Procedures.resources" gives "Procedures" and "Tables.sql" gives "Tables".
                var kind = fileName.Split('.')[0];
                // The kind comparison ignores case, so "scripts" is skipped as well.
                if (string.Equals(kind, ScriptsKind, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (!result.TryGetValue(version, out var list))
                {
                    result[version] = list = new List<SqlScript>();
                }
                // Several resource files of one version add to the same list. They are put in
                // order only after all resources have been read.
                list.AddRange(ReadResource(module.Assembly, resourceName, fileName, kind));
            }

            foreach (var key in result.Keys.ToList())
            {
                // Sorted by kind position, then by file name and then by entry key, both compared
                // ordinally. This makes the run order within a version fixed regardless of the
                // order of resources in the assembly.
                result[key] = result[key].OrderBy(s => KindOrder(s.Kind)).ThenBy(s => s.FileName, StringComparer.Ordinal).ThenBy(s => s.Key, StringComparer.Ordinal).ToList();
            }
            return result;
        }

        private static IEnumerable<SqlScript> ReadResource(Assembly assembly, string resourceName, string fileName, string kind)
        {
            // Kind matching ignores case, so "procedures" is also treated as programmable.
            var programmable = ProgrammableKinds.Contains(kind, StringComparer.OrdinalIgnoreCase);
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                // A .resources file can hold many scripts, one per entry. Any other file is read
                // whole as one script.
                if (fileName.EndsWith(".resources", StringComparison.OrdinalIgnoreCase))
                {
                    var scripts = new List<SqlScript>();
                    using (var reader = new ResourceReader(stream))
                    {
                        foreach (DictionaryEntry entry in reader)
                        {
                            // Entries that are not strings are skipped.
                            if (!(entry.Value is string text))
                            {
                                continue;
                            }
                            var key = (string)entry.Key;
                            var separator = key.IndexOf('_');
                            var script = new SqlScript { Kind = kind, FileName = fileName, Key = key, Text = text };
                            // The key is split at its first underscore. For example, "WS_Get_User"
                            // gives schema "WS" and name "Get_User". A key with no underscore, or
                            // one starting with "_", stays unnamed and is only executed.
                            if (programmable && separator > 0)
                            {
                                script.Schema = key.Substring(0, separator);
                                script.Name = key.Substring(separator + 1);
                            }
                            scripts.Add(script);
                        }
                    }
                    return scripts;
                }

                using (var reader = new StreamReader(stream))
                {
                    // The list is built fully before the usings close the stream, so callers never
                    // read from a disposed stream.
                    return new[] { new SqlScript { Kind = kind, FileName = fileName, Key = fileName, Text = reader.ReadToEnd() } };
                }
            }
        }

        private static int KindOrder(string kind)
        {
            var index = Array.FindIndex(KindsOrder, k => string.Equals(k, kind, StringComparison.OrdinalIgnoreCase));
            // For example, "Views" gives 4, and an unknown kind gives 8, the array length.
            return index < 0 ? KindsOrder.Length : index;
        }

        /// <summary>
        /// One script to run: its kind, source file and entry key (used for sorting), plus Schema
        /// and Name when it recreates a programmable object.
        /// </summary>
        internal class SqlScript
        {
            public string Kind { get; set; }
            public string FileName { get; set; }
            public string Key { get; set; }
            public string Schema { get; set; }
            public string Name { get; set; }
            public string Text { get; set; }
        }
    }
}
