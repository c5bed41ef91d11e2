/*
 * Checks that the ISQLHelper factory returns the Entity Framework adapter when the Entity
 * Framework feature flag is enabled, and the plain SQLHelper when it is disabled. Each case writes
 * a temporary config holding only that flag and loads it into the settings provider before
 * deleting the file. The factory is then found by name through reflection and invoked from a
 * container factory.
 */
using System;
using System.IO;
using Lorvomex.WebApi.Infrastructure;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.DAL.Tests
{
    public class SQLHelperFactoryTests
    {
        [Theory]
        [InlineData(ExperimentalFeatureStatus.Enabled, typeof(SQLHelperEntityFrameworkAdapter))]
        [InlineData(ExperimentalFeatureStatus.Disabled, typeof(SQLHelper))]
        public void ISQLHelper_is_chosen_by_the_Entity_Framework_feature_flag(ExperimentalFeatureStatus status, Type expected)
        {
            var root = new RootElement();
            root.ExperimentalFeatures.Add(new FeatureFlagSetting { Feature = FeaturesGuids.EntityFrameworkGuid, IsEnabled = status });
            // A unique file name per case, so theory cases never read each other's file.
            var path = Path.Combine(Path.GetTempPath(), $"WebAPI.{Guid.NewGuid():N}.config");
            new XmlWriter().SaveDataToXml(root, path);

            var container = new UnityContainer();
            container.RegisterType<IXmlReader, XmlReader>();
            container.RegisterInstance<ISettingsProvider>(container.Resolve<XmlSettingsProvider>().Initialize(path));
            // Initialize has already read the file into the provider, so the file is no longer
            // needed.
            File.Delete(path);
            container.RegisterSingleton<ICommonSettingsProvider, CommonSettingsProvider>();
            // Instances for whichever helper the factory builds; no database is reached, so the
            // null argument and the placeholder data source are never used.
            container.RegisterInstance(new SQLHelperEntityFramework(null));
            container.RegisterInstance<IConnectionContainer>(new ConnectionContainer("Data Source=nowhere"));
            // throwOnError is true, so a missing type or assembly fails the test at this point.
            var factoryType = Type.GetType("PrilaDex.WebAPI.Services.SQLHelperFactory, PrilaDex.WebAPI", true);
            // Each resolve of ISQLHelper builds the factory through the container and invokes its
            // parameterless Create.
            container.RegisterFactory<ISQLHelper>(c => (ISQLHelper)factoryType.GetMethod("Create").Invoke(c.Resolve(factoryType), null));

            Assert.IsType(expected, container.Resolve<ISQLHelper>());
        }
    }
}
