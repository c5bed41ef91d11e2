/*
 * Assembly name, module name and version of one loaded module, as listed in Ping.
 */
namespace PrilaDex.WebAPI.Interface.ViewModels
{
    public class LoadedModuleInfo
    {
        public string AssemblyName { get; set; }

        public string ModuleName { get; set; }

        public string ModuleVersion { get; set; }
    }
}
