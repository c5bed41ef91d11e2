/*
 * Checks that the HMF connection watchdog replaces a pool instance whose action runs past the
 * maximum realization time and leaves a healthy one alone. A temporary XML config turns the
 * watchdog on with one-second limits and gives the application user two instances, and a child
 * container is wired with that settings provider and the database infrastructure. One pool action
 * blocks on an event while a second completes; the watchdog then runs until the pool reports seeds
 * 2 and 3. Releasing the hung action afterwards must leave the pool unchanged.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.UnityExtensions;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Tests
{
    [Collection("server")]
    public class WatchdogTests
    {
        private readonly ServerFixture _server;

        public WatchdogTests(ServerFixture server) => _server = server;

        [Fact]
        public void Watchdog_replaces_an_instance_hung_past_the_max_realization_time_and_keeps_a_healthy_one()
        {
            var root = new RootElement();
            foreach (var (key, value) in new[] { ("Run", "True"), ("Server", "127.0.0.1"), ("Database", "HANDEL"), ("Watchdog", "True"),
                ("WatchdogIntervalSeconds", "1"), ("WatchdogMaxRealizationTimeSeconds", "1"), ("WatchdogMaxPingTimeSeconds", "1") })
            {
                root.ModuleSettings.Add(new Setting { Module = "HMF", Key = key, Value = value });
            }

            // Two instances let the hung action and the healthy action each hold one at the same
            // time.
            root.ApplicationUsers.Add(new ApplicationUser { Module = "HMF", Login = "ADMIN", ApplicationGUID = ServerFixture.AppGuid.ToString(), InstancesNumber = 2 });
            var configPath = Path.GetTempFileName();
            new XmlWriter().SaveDataToXml(root, configPath);
            using (var container = _server.Container.CreateChildContainer())
            {
                container.RegisterInstance<ISettingsProvider>(container.Resolve<XmlSettingsProvider>().Initialize(configPath));
                container.RegisterSingleton<ICommonSettingsProvider, CommonSettingsProvider>();
                container.RegisterDatabaseInfrastructure();
                var pool = container.Resolve<IHmfConnectionPool>();
                var hang = new ManualResetEventSlim();
                CHFactory hung = null, healthy = null;
                // Runs on another thread because the action blocks until hang is set.
                var hungAction = Task.Run(() => pool.PerformAction((f, c) => { hung = f; hang.Wait(); }));
                // Ensures the hung action holds its instance before the healthy one is taken.
                Assert.True(SpinWait.SpinUntil(() => hung != null, 5000));
                pool.PerformAction((f, c) => healthy = f);

                var watchdog = container.Resolve<IWatchdog>();
                watchdog.Start();
                // With a one-second interval and a one-second realization limit, the watchdog must
                // settle the pool on seeds 2 and 3 within 10 seconds.
                Assert.True(SpinWait.SpinUntil(() => pool.InstancesInfo().Select(i => i.Seed).SequenceEqual(new[] { 2, 3 }), 10000));
                watchdog.Stop();
                // The replaced factory is logged out, while the one that finished its action stays
                // logged in.
                Assert.False(hung.zalogowany);
                Assert.True(healthy.zalogowany);

                // The hung action ends late: its instance stays out of the pool and its semaphore slot is not given back twice.
                hang.Set();
                hungAction.Wait();
                // The late end of the hung action must not change the pool's instances.
                Assert.Equal(new[] { 2, 3 }, pool.InstancesInfo().Select(i => i.Seed));
                pool.CloseAll();
            }

            // The temporary config file is deleted after the container is disposed.
            File.Delete(configPath);
        }
    }
}
