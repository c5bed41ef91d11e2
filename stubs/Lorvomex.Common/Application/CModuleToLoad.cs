// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Application.CModuleToLoad.
using System.Reflection;

namespace Lorvomex.Common.Application
{
    public class CModuleToLoad : IModuleToLoad
    {
        public CModuleToLoad(AssemblyName assemblyName, bool required)
        {
            AssemblyName = assemblyName;
            Required = required;
        }

        public AssemblyName AssemblyName { get; }
        public bool Required { get; }
    }
}
