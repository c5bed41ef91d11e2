/*
 * Builds a Ping status snapshot for the service: how many sessions are open, which HMF and ITG
 * connection instances are active, and which modules are loaded. Each part is read from its own
 * collaborator on every call. The two connection pools are held as Lazy values and are created
 * only when their run flag in common settings is on, so a disabled integration never gets its pool
 * built. The result's lists are filled in place and returned, with nothing cached between calls.
 */
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.HMFConnection;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.ITGConnection.Interfaces;
using System;
using Unity;

namespace PrilaDex.WebAPI.Services
{
    public class PingService : IPingService
    {
        private readonly IUnityContainer unityContainer;
        private readonly Lazy<IHmfConnectionPool> hmfConnectionPool;
        private readonly Lazy<IItgConnectionPool> itgConnectionPool;
        private readonly ICommonSettingsProvider commonSettingsProvider;
        private readonly IModuleLoader moduleLoader;
        private readonly ISessionManager sessionManager;

        public PingService(IUnityContainer unityContainer, Lazy<IHmfConnectionPool> hmfConnectionPool,
            Lazy<IItgConnectionPool> itgConnectionPool, ICommonSettingsProvider commonSettingsProvider,
            IModuleLoader moduleLoader, ISessionManager sessionManager)
        {
            this.unityContainer = unityContainer;
            this.hmfConnectionPool = hmfConnectionPool;
            this.itgConnectionPool = itgConnectionPool;
            this.commonSettingsProvider = commonSettingsProvider;
            this.moduleLoader = moduleLoader;
            this.sessionManager = sessionManager;
        }

        public Ping Get()
        {
            Ping result = new Ping();
            result.OpenSessionsNumber = sessionManager.SessionsCount;
            // HMF instances are listed only when HMF_Run is set; otherwise ActiveHMFInfo stays as
            // the new Ping left it.
            if (commonSettingsProvider.HMF_Run)
            {
                foreach (HmfInstanceInfo instanceInfo in hmfConnectionPool.Value.InstancesInfo())
                {
                    // Seed is converted to text here, while ITG instances below already supply it
                    // as a string.
                    result.ActiveHMFInfo.Add(new InstanceInfo
                    {
                        Seed = instanceInfo.Seed.ToString(),
                        ServerName = instanceInfo.ServerName,
                        DatabaseName = instanceInfo.DatabaseName,
                        Firm = instanceInfo.Firm,
                        User = instanceInfo.User,
                    });
                }
            }

            // The ITG pool is gated by the FKF_Run flag. Its entries carry only seed, firm and
            // user, leaving server and database unset.
            if (commonSettingsProvider.FKF_Run)
            {
                foreach (ITGConnection.Objects.ItgInstanceInfo instanceInfo in itgConnectionPool.Value.InfoAboutInstances())
                {
                    result.ActiveITGInfo.Add(new InstanceInfo
                    {
                        Seed = instanceInfo.Seed,
                        Firm = instanceInfo.Firm,
                        User = instanceInfo.User,
                    });
                }
            }

            // Modules are listed regardless of either flag.
            foreach (Core.Objects.LoadedModule module in moduleLoader.LoadedModules)
            {
                result.LoadedModuleInfo.Add(new LoadedModuleInfo
                {
                    AssemblyName = module.Assembly.FullName,
                    ModuleName = module.Description.ModuleName,
                    ModuleVersion = module.Description.ModuleVersion?.ToString(),
                });
            }
            return result;
        }
    }
}
