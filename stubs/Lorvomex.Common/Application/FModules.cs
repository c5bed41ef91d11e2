// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Application.FModules (module list of an instance).
using System.Collections.Generic;

namespace Lorvomex.Common.Application
{
    public static class FModules
    {
        public static event ModulesListToLoadCompletingHandler ModulesListToLoadCompleting;

        public static List<IModuleToLoad> LoadedModules { get; } = new List<IModuleToLoad>();

        internal static void CompleteModulesList()
        {
            LoadedModules.Clear();
            var handlers = ModulesListToLoadCompleting;
            if (handlers == null)
                return;
            foreach (ModulesListToLoadCompletingHandler handler in handlers.GetInvocationList())
            {
                handler(out var modules);
                if (modules != null)
                    LoadedModules.AddRange(modules);
            }
        }
    }
}
