using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.ViewModels
{
    /// <summary>
    /// Stan serwera WebAPI: otwarte sesje, instancje ERP i załadowane moduły.
    /// </summary>
    public class Ping
    {
        public int OpenSessionsNumber { get; set; }

        public List<InstanceInfo> ActiveHMFInfo { get; set; } = new List<InstanceInfo>();

        public List<InstanceInfo> ActiveITGInfo { get; set; } = new List<InstanceInfo>();

        public List<LoadedModuleInfo> LoadedModuleInfo { get; set; } = new List<LoadedModuleInfo>();
    }
}
