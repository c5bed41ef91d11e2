/*
 * Loads and registers the modules that match a module code, and exposes a list of loaded modules.
 */
using PrilaDex.WebAPI.Core.Objects;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface IModuleLoader
    {
        List<LoadedModule> LoadedModules { get; }
        IEnumerable<LoadedModule> LoadAndRegisterModules(string moduleCode);
    }
}
