// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Application.IModuleToLoad.
using System.Reflection;

namespace Lorvomex.Common.Application
{
    public interface IModuleToLoad
    {
        AssemblyName AssemblyName { get; }
        bool Required { get; }
    }
}
