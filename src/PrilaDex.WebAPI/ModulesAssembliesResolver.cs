/*
 * Tells Web API which assemblies to scan: this assembly plus those of all modules loaded so far.
 */
namespace PrilaDex.WebAPI;

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http.Dispatcher;
using Core.Interfaces;

public class ModulesAssembliesResolver : IAssembliesResolver
{
    private IModuleLoader moduleLoader;

    public ModulesAssembliesResolver(IModuleLoader moduleLoader)
    {
        this.moduleLoader = moduleLoader;
    }

    public ICollection<Assembly> GetAssemblies()
    {
        var assemblies = new List<Assembly> { Assembly.GetExecutingAssembly() };
        // LoadedModules is read on each call, so the result includes every module loaded before
        // that call.
        assemblies.AddRange(moduleLoader.LoadedModules.Select(x => x.Assembly));
        return assemblies;
    }
}
