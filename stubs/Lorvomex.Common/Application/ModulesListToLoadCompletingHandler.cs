// Stand-in for Lorvomex Common (ERP platform): the handler type of FModules.ModulesListToLoadCompleting.
using System.Collections.Generic;

namespace Lorvomex.Common.Application
{
    public delegate void ModulesListToLoadCompletingHandler(out IEnumerable<IModuleToLoad> modulesToLoad);
}
