/*
 * Finds module DLLs in a per-code subfolder of Modules next to the entry assembly, loads the
 * accepted ones and lets each one configure itself and add database entity types. Each file goes
 * through checks in a fixed order: a readable assembly name, not already loaded, not disabled by
 * settings, then, after loading, a licence and an optional load condition. A file that fails any
 * check is skipped with a warning. Accepted modules are returned and appended to LoadedModules,
 * which ModulesAssembliesResolver reads.
 */
namespace PrilaDex.WebAPI;

using Core.Interfaces;
using Core.Objects;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Reflection;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.Interfaces;
using Unity;

public class ModuleLoader : IModuleLoader
{
    private readonly string ModulesBaseDirectory = Path.Combine(
        Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
        "Modules");

    private readonly ILogger _logger;
    private readonly IUnityContainer _unityContainer;
    private readonly ICommonSettingsProvider _commonSettingsProvider;

    /// <summary>
    /// Grows across every LoadAndRegisterModules call, and entries are added only after a call has
    /// finished its whole folder.
    /// </summary>
    public List<LoadedModule> LoadedModules { get; } = new List<LoadedModule>();

    public ModuleLoader(ILogger logger, IUnityContainer unityContainer, ICommonSettingsProvider commonSettingsProvider)
    {
        _logger = logger;
        _unityContainer = unityContainer;
        _commonSettingsProvider = commonSettingsProvider;
    }

    public IEnumerable<LoadedModule> LoadAndRegisterModules(string moduleCode)
    {
        _logger.LogInformation($"Rozpoczęto ładowanie modułów [{moduleCode}]");
        var loadedModules = new List<LoadedModule>();
        // This snapshot is taken once before the loop, so the duplicate check below sees
        // assemblies loaded before this call but not those loaded during it.
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
        var moduleFolder = Path.Combine(ModulesBaseDirectory, moduleCode);

        if (Directory.Exists(moduleFolder) == false)
        {
            _logger.LogWarning($"Katalog modułów {moduleFolder} nie istnieje.");
            return loadedModules;
        }

        foreach (var file in Directory.GetFiles(moduleFolder, "*.WebAPI.Module.*.dll"))
        {
            try
            {
                string? assemblyName = null;
                try
                {
                    assemblyName = AssemblyName.GetAssemblyName(file).FullName;
                }
                catch (Exception ex)
                {
                    _logger.LogWarning($"Nie można odczytać nazwy assembly z pliku {file}: {ex.Message}");
                    continue;
                }

                // Assemblies are compared by full name, so a file with the same simple name but a
                // different version is not treated as loaded, and dynamic assemblies are left out
                // of the comparison.
                if (assemblies.Any(x => x.IsDynamic == false && x.FullName.Equals(assemblyName)))
                {
                    _logger.LogWarning($"Moduł {assemblyName} jest już załadowany.");
                    continue;
                }

                if (IsModuleDisabled(Path.GetFileName(file)))
                {
                    _logger.LogWarning($"Moduł {assemblyName} jest wyłączony.");
                    continue;
                }

                var moduleAssembly = Assembly.LoadFrom(Path.Combine(moduleFolder, file));
                // Single requires exactly one type assignable to IApiModule, and zero or several
                // throw. Any exception after the name is read ends the whole call, and modules
                // accepted earlier in it never reach LoadedModules, which is filled only after the
                // loop.
                var moduleClass = moduleAssembly.GetTypes().Single(x => typeof(IApiModule).IsAssignableFrom(x));
                var moduleDescription = _unityContainer.Resolve(moduleClass) as IApiModule;
                if (moduleDescription.GetLicence() == false)
                {
                    _logger.LogWarning($"[{moduleDescription}] Brak licencji do załadowania modułu {file}");
                    continue;
                }

                if (!CanConditionalPluginBeLoaded(moduleDescription))
                {
                    continue;
                }

                moduleDescription.Configure();
                WebApiDbContext.RegisterEntities(GetEntitiesFromModule(moduleAssembly));
                loadedModules.Add(new LoadedModule
                {
                    Assembly = moduleAssembly,
                    Description = moduleDescription
                });

                _logger.LogInformation($"[{moduleDescription}] Załadowano moduł: {assemblyName}");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        LoadedModules.AddRange(loadedModules);
        return loadedModules;
    }

    /// <summary>
    /// Modules that don't implement IConditionalApiModule always pass, while conditional ones
    /// decide through CanLoad and a refusal is logged with the module's reason.
    /// </summary>
    private bool CanConditionalPluginBeLoaded(IApiModule module)
    {
        var conditionalModule = module as IConditionalApiModule;
        if (conditionalModule == null)
        {
            return true;
        }

        var result = conditionalModule.CanLoad();
        if (result.CanLoad == false)
        {
            _logger.LogWarning($"[{module.ModuleName}] {result.Reason}");
        }

        return result.CanLoad;
    }

    /// <summary>
    /// Matches the exact, case-sensitive file name, so only these two files can be switched off,
    /// each by its own settings flag, and no other module is disabled here.
    /// </summary>
    private bool IsModuleDisabled(string fileName)
        => ("Lorvomex.WebAPI.Module.HMF.Altero.dll".Equals(fileName)
            && _commonSettingsProvider.HMF_Altero == false)
        || ("Lorvomex.WebAPI.Module.OSS.dll".Equals(fileName)
            && _commonSettingsProvider.HMF_OSS == false);

    /// <summary>
    /// Picks concrete classes that carry TableAttribute, compared by exact attribute type, or that
    /// implement IWebApiDbContextModelCreating. The result is lazy and is evaluated when
    /// RegisterEntities enumerates it.
    /// </summary>
    private static IEnumerable<Type> GetEntitiesFromModule(Assembly moduleAssembly)
    {
        return moduleAssembly.GetTypes()
          .Where(t => t.IsClass
          && !t.IsAbstract
          && (t.CustomAttributes.Any(attribute => attribute.AttributeType == typeof(TableAttribute))
          || typeof(IWebApiDbContextModelCreating).IsAssignableFrom(t)));
    }
}
