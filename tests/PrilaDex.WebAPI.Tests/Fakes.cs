using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using PrilaDex.OnlineLicencing.Interfaces.Events;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;
using PrilaDex.WebAPI.Interface.ViewModels;
using Unity;

namespace PrilaDex.WebAPI.Tests
{
    /// <summary>Licence seat counter standing behind the licence check: records the sessions it is given.</summary>
    public sealed class SeatCounter : IModuleUseManager
    {
        /// <summary>
        /// Concurrent queues let request threads enqueue while the test thread reads.
        /// </summary>
        public ConcurrentQueue<Guid> Registered { get; } = new ConcurrentQueue<Guid>();

        public ConcurrentQueue<Guid> Unregistered { get; } = new ConcurrentQueue<Guid>();

        /// <summary>
        /// The module and functionality codes are ignored; only session ids are kept, in call
        /// order.
        /// </summary>
        public void RegisterSession(string moduleCode, string functionalityCode, Guid sessionGuid) => Registered.Enqueue(sessionGuid);

        public void UnregisterSession(string moduleCode, string functionalityCode, Guid sessionGuid) => Unregistered.Enqueue(sessionGuid);

#pragma warning disable CS0067
        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseStateChanged;
        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseExpiringSoon;
#pragma warning restore CS0067

        /// <summary>
        /// Every licence-status query throws, so the counter fits only paths that register and
        /// unregister sessions.
        /// </summary>
        public LicenceStatus GetLicenceStatus(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public Task<LicenceStatus> GetLicenceStatusAsync(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public WebApiLicenceDataInfo GetWebApiLicenceDataInfo() => throw new NotSupportedException();
        public Task<WebApiLicenceDataInfo> GetWebApiLicenceDataInfoAsync(CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public FunctionalityUseState GetFunctionalityUseState(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public string GetModuleFunctionalityUseStatusMessage(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public bool IsModuleFunctionalityInUse(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public bool IsModuleFunctionalityRegistered(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public void RegisterModuleFunctionalityUse(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public void UnregisterModuleFunctionalityUse(string moduleCode, string functionalityCode) => throw new NotSupportedException();
        public void UseModuleFunctionality(string moduleCode, string functionalityCode) => throw new NotSupportedException();
    }

    /// <summary>The licence lock store (SQL in the program) of one session: no connection to restore.</summary>
    public sealed class NoDatabaseLockService : ILockFunctionalityService
    {
#pragma warning disable CS0067
        public event EventHandler<ConnectionRestoredEventArgs> ConnectionRestored;
#pragma warning restore CS0067

        /// <summary>
        /// Every lock operation throws, so this double fits only paths that never query or change a
        /// lock.
        /// </summary>
        public LockStatus GetLockStatus(string resourceId) => throw new NotSupportedException();
        public Task<LockStatus> GetLockStatusAsync(string resourceId) => throw new NotSupportedException();
        public bool LockResource(string resourceId, int limit) => throw new NotSupportedException();
        public bool UnlockResource(string resourceId, int limit) => throw new NotSupportedException();
    }

    /// <summary>Puts a service (session manager, licence service) into the running server's container for one test and restores the program's one.</summary>
    public sealed class ServerFixtureScope<T> : IDisposable
    {
        private readonly ServerFixture _server;
        private readonly T _original;

        /// <summary>
        /// T must already resolve from the container, since the current service is read before the
        /// replacement is registered.
        /// </summary>
        public ServerFixtureScope(ServerFixture server, T service)
        {
            _server = server;
            _original = server.Container.Resolve<T>();
            server.Container.RegisterInstance(service);
        }

        /// <summary>
        /// Registers the earlier object as an instance, so afterwards every resolve of T returns
        /// that same object. A scope that is never disposed leaves the replacement in the shared
        /// container for later tests.
        /// </summary>
        public void Dispose() => _server.Container.RegisterInstance(_original);
    }

    /// <summary>The licence behind the licence check: one module's licence infos.</summary>
    public sealed class GrantedLicence : ILicenceService
    {
        /// <summary>
        /// Returns a new single-entry list for whatever module code is asked, with feature Sessions
        /// and value 2.
        /// </summary>
        public List<LicenceInfo> GetLicenceInfos(string moduleCode) => new List<LicenceInfo> { new LicenceInfo { Module = moduleCode, Feature = "Sessions", ValueInt = 2 } };

        public IEnumerable<Licence> AvailableLicences() => throw new NotSupportedException();
        public Task<IEnumerable<Licence>> AvailableLicencesAsync(CancellationToken cancellationToken) => throw new NotSupportedException();
        public Licence GetModuleLicence(string moduleCode) => throw new NotSupportedException();
        public bool IsModuleLicenced(string moduleCode) => throw new NotSupportedException();
        public string GetXml(object licenceData) => throw new NotSupportedException();
        public bool IsModuleExpired(string moduleCode) => throw new NotSupportedException();
        public string TargetId => throw new NotSupportedException();
    }

    /// <summary>
    /// Each run releases one count on a static semaphore, so a waiting test can tell how many runs
    /// happened. Because the semaphore is static, counts left over by one test are still there for
    /// the next test that waits on it.
    /// </summary>
    public sealed class CountingJob : IJob
    {
        public static readonly SemaphoreSlim Executed = new SemaphoreSlim(0);

        public Task Execute(CancellationToken token)
        {
            Executed.Release();
            return Task.CompletedTask;
        }
    }
}

namespace PrilaDex.WebAPI.Tests
{
    using System.Collections.Generic;
    using PrilaDex.WebAPI.Core.Objects;

    /// <summary>
    /// Reports the (already loaded) test assembly as the loaded module, so its controllers are served as module
    /// controllers; the program's ModuleLoader itself is tested in ModuleLoaderTests.
    /// </summary>
    public sealed class TestModuleLoader : IModuleLoader, IApiModule
    {
        /// <summary>
        /// The only entry is the test assembly, with this loader itself as the entry's module
        /// description.
        /// </summary>
        public TestModuleLoader() => LoadedModules.Add(new LoadedModule { Assembly = typeof(TestModuleLoader).Assembly, Description = this });

        public List<LoadedModule> LoadedModules { get; } = new List<LoadedModule>();

        /// <summary>
        /// Ignores the code and returns the same list on every call.
        /// </summary>
        public IEnumerable<LoadedModule> LoadAndRegisterModules(string moduleCode) => LoadedModules;

        public string ModuleName => "Tests";

        public Version ModuleVersion => new Version(1, 2);

        public void Configure()
        {
        }

        public bool GetLicence() => false;
    }
}
