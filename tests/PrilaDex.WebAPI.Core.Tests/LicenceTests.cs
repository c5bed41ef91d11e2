/*
 * Tests the online licence path through the licencing module's container. Each test builds a Unity
 * container from a written settings file and registers the module's base and extended types. It
 * then swaps the licence repository and the application-lock service in the module's local
 * container. The licence comes either from LicenceInDatabase, whose Xml field tests change between
 * calls, or from a row in an EF Core in-memory store read by LicencingEntitiesInMemory. LicenceXml
 * builds the serialized licence document, adding the session number only when one is given, and
 * tests then resolve IModuleUseManager and ILicenceService to check which sessions are accepted or
 * refused and what licence data is reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;
using PrilaDex.WebAPI.Core.OnlineLicencing.Repositories;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Core.Tests
{
    /// <summary>Licencja odczytywana z bazy (tu: repozytorium i blokady zastępujące bazę), przez rejestracje programu.</summary>
    public class LicenceTests
    {
        /// <summary>
        /// Exposes the module's protected local container, so Container can replace registrations
        /// in it after the module has registered its own types.
        /// </summary>
        private class LicencingModule : WebApiLicencingModule
        {
            public IUnityContainer Local => _localLicenceContainer;
        }

        /// <summary>
        /// Hands out whatever Xml holds at the moment of the call, so a test can change the licence
        /// under one manager without rebuilding the container; a null Xml models a database with no
        /// licence.
        /// </summary>
        private class LicenceInDatabase : IExtendedDbLicenceRepository
        {
            public string Xml;
            public string GetLicence() => Xml;
            public Task<string> GetLicenceAsync() => Task.FromResult(Xml);
        }

        /// <summary>Repozytorium programu na tabeli [Common].[LicencingEntities] w bazie EF Core InMemory.</summary>
        private class LicencingEntitiesInMemory : DatabaseLicenceRepository
        {
            /// <summary>
            /// Static so the third test can seed the store before the container creates the
            /// repository that reads it; EF Core in-memory databases with the same name share their
            /// contents.
            /// </summary>
            public static readonly DbContextOptions Options = new DbContextOptionsBuilder().UseInMemoryDatabase("licencing-entities").Options;

            public LicencingEntitiesInMemory(IConnectionStringProvider connectionStringProvider, ILicenceDecoder licenceDecoder)
                : base(connectionStringProvider, licenceDecoder)
            {
            }

            /// <summary>
            /// Gives the base repository contexts built on the shared in-memory options.
            /// </summary>
            protected override OnlineLicenceDbContext CreateDbContext() => new OnlineLicenceDbContext(Options);
        }

        /// <summary>Blokady aplikacyjne SQL Server (sp_getapplock) liczone w pamięci.</summary>
        private class AppLocks : ILockFunctionalityService
        {
            /// <summary>
            /// Lock count per resource id; an id not yet in the dictionary counts as zero through
            /// TryGetValue.
            /// </summary>
            private readonly Dictionary<string, int> _locks = new Dictionary<string, int>();
            public event EventHandler<ConnectionRestoredEventArgs> ConnectionRestored;
            public bool LockResource(string resourceId, int limit)
            {
                _locks.TryGetValue(resourceId, out var count);
                // A lock is granted only while the count is below the limit: with limit 1 the
                // first call moves 0 to 1 and returns true, and the second sees 1 >= 1 and returns
                // false.
                if (count >= limit) return false;
                _locks[resourceId] = count + 1;
                return true;
            }
            public bool UnlockResource(string resourceId, int limit)
            {
                _locks.TryGetValue(resourceId, out var count);
                // Math.Max keeps the count at zero or above, so an unlock on an id with no locks
                // leaves it at 0.
                _locks[resourceId] = Math.Max(0, count - 1);
                return true;
            }
            public LockStatus GetLockStatus(string resourceId)
            {
                _locks.TryGetValue(resourceId, out var count);
                return new LockStatus { ResourceId = resourceId, LocksCount = count, MaxLockNumber = count };
            }
            public Task<LockStatus> GetLockStatusAsync(string resourceId) => Task.FromResult(GetLockStatus(resourceId));
        }

        /// <summary>
        /// Serializes a one-licence document for module, with a single Main functionality valid
        /// until validTo and with UseLimit 3; the first test reads that 3 back as the Main value.
        /// </summary>
        private static string LicenceXml(string module, DateTime validTo, int? sessions)
        {
            var functionality = new Functionality { Code = "Main", ValidTo = validTo, UseLimit = 3 };
            // Checks HasValue rather than for a positive number, so sessions 0 still writes the
            // number; this is how the refusal test gets a zero session limit instead of no entry
            // at all.
            if (sessions.HasValue)
                functionality.Numbers.Add(new FunctionalityNumber { Key = "AktywneSesjeUzytkownikow", Value = sessions.ToString() });
            var data = new LicenceData
            {
                Licences = new Licences
                {
                    TargetId = "T-1",
                    Items = { new Licence { Module = module, LicenceNumber = "WAH-0001", Functionalities = { functionality } } }
                }
            };
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(LicenceData)).Serialize(writer, data);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Writes a settings file with HMF Run, Server and Database. It registers the common
        /// settings, a null logger, the password encrypter and the connection-string provider, then
        /// lets the module add its own registrations.
        /// </summary>
        private static (IUnityContainer container, LicenceInDatabase repository) Container(bool storedInLicencingEntities = false)
        {
            var container = new UnityContainer();
            var settings = SettingsFileTests.WriteAndLoad("WebAPI.licence-test.config", root =>
            {
                root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Run", Value = true.ToString() });
                root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Server", Value = "SQL01" });
                root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Database", Value = "Firma" });
            });
            container.RegisterInstance<ISettingsProvider>(settings);
            container.RegisterInstance<ICommonSettingsProvider>(new CommonSettingsProvider(settings));
            container.RegisterInstance<ILogger>(NullLogger.Instance);
            container.RegisterSingleton<IPasswordEncrypter, PasswordEncrypter>();
            container.RegisterSingleton<DAL.MultiConnection.Interfaces.IConnectionStringProvider, DAL.MultiConnection.ConnectionStringProvider>();

            var module = new LicencingModule();
            module.RegisterBaseTypes(container);
            module.RegisterExtendedTypes(container);
            var repository = new LicenceInDatabase();
            // These registrations come after RegisterBaseTypes and RegisterExtendedTypes, so they
            // replace the module's own registrations for the same interfaces. The returned
            // repository feeds the module only when storedInLicencingEntities is false.
            if (storedInLicencingEntities)
                module.Local.RegisterType<IExtendedDbLicenceRepository, LicencingEntitiesInMemory>();
            else
                module.Local.RegisterInstance<IExtendedDbLicenceRepository>(repository);
            // A new AppLocks per container keeps session counts from carrying over between tests.
            module.Local.RegisterInstance<ILockFunctionalityService>(new AppLocks());
            return (container, repository);
        }

        [Fact]
        public async Task Sessions_AreCountedAgainstTheLicence()
        {
            // With a session number of 1, the first RegisterSession is accepted and the second
            // must be refused with the session-limit exception.
            var (container, repository) = Container();
            repository.Xml = LicenceXml("WAH", DateTime.Today.AddYears(1), sessions: 1);
            var manager = container.Resolve<IModuleUseManager>();

            manager.RegisterSession("WAH", "Main", Guid.NewGuid());
            Assert.Throws<LicenceModuleSessionLimitException>(() => manager.RegisterSession("WAH", "Main", Guid.NewGuid()));

            // The refused second session is not counted, so SessionLimitCount stays 1 against
            // SessionLimit 1; server and database names come from the HMF settings written in
            // Container.
            var info = await manager.GetWebApiLicenceDataInfoAsync();
            var status = Assert.Single(info.HmfLicences);
            Assert.Equal("SQL01", info.ServerName);
            Assert.Equal("Firma", info.DatabaseName);
            Assert.Equal(1, status.SessionLimit);
            Assert.Equal(1, status.SessionLimitCount);
            Assert.Empty(info.FkLicences);

            // The licence service exposes the session number under the feature Sessions, and the
            // Main functionality's UseLimit, 3, as the Main value.
            var infos = container.Resolve<ILicenceService>().GetLicenceInfos("WAH");
            Assert.Equal(1, infos.Single(i => i.Feature == "Sessions").ValueInt);
            Assert.Equal(3, infos.Single(i => i.Feature == "Main").ValueInt);
        }

        [Fact]
        public void Sessions_AreRefused_WithoutAValidLicence()
        {
            var (container, repository) = Container();
            // The manager is resolved once and the licence changes underneath it, so each
            // assertion below depends on the licence being read again on every RegisterSession
            // call.
            var manager = container.Resolve<IModuleUseManager>();

            repository.Xml = null; // brak licencji w bazie
            Assert.ThrowsAny<Exception>(() => manager.RegisterSession("WAH", "Main", Guid.NewGuid()));

            // A licence for WAF has no WAH module, so the module-not-found exception is expected
            // even though sessions are available.
            repository.Xml = LicenceXml("WAF", DateTime.Today.AddYears(1), sessions: 5);
            Assert.Throws<LicenceModuleNotFoundException>(() => manager.RegisterSession("WAH", "Main", Guid.NewGuid()));

            // Validity ending yesterday counts as expired. On the next case, zero sessions gives
            // the module-limit exception rather than the session-limit one.
            repository.Xml = LicenceXml("WAH", DateTime.Today.AddDays(-1), sessions: 5);
            Assert.Throws<LicenceExpiredException>(() => manager.RegisterSession("WAH", "Main", Guid.NewGuid()));

            repository.Xml = LicenceXml("WAH", DateTime.Today.AddYears(1), sessions: 0);
            Assert.Throws<LicenceModuleLimitException>(() => manager.RegisterSession("WAH", "Main", Guid.NewGuid()));
        }

        [Fact]
        public void Plain_licence_xml_in_the_licencing_entities_grants_no_module_and_no_session()
        {
            // The row is written before Container resolves anything, under the key the repository
            // reads, and holds an unsigned document from LicenceXml.
            using (var context = new OnlineLicenceDbContext(LicencingEntitiesInMemory.Options))
            {
                context.Licence.Add(new LicencingModel { Key = DatabaseLicenceRepository.LicenceKey, Value = LicenceXml("WAH", DateTime.Today.AddYears(1), sessions: 5) });
                context.SaveChanges();
            }
            var (container, _) = Container(storedInLicencingEntities: true);

            // Podpisu nie sprawdzono (dekoder odrzuca): jak przy braku licencji w bazie.
            Assert.ThrowsAny<Exception>(() => container.Resolve<ILicenceService>().IsModuleLicenced("WAH"));
            Assert.ThrowsAny<Exception>(() => container.Resolve<IModuleUseManager>().RegisterSession("WAH", "Main", Guid.NewGuid()));
        }
    }
}
