using System.Collections.Generic;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Objects;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.DAL.Tests
{
    public class CountingClassificationProvider : IClassificationProvider
    {
        public static int Calls;
        public List<BufferedClassification> GetClassifications()
        {
            Calls++;
            return new List<BufferedClassification>
            {
                new BufferedClassification { Code = "KOLOR", Name = "Kolor", Values = new List<string> { "czerwony", "zielony" } },
                new BufferedClassification { Code = "WAGA", Name = "Waga" },
            };
        }
    }

    public class ObjectBufferTests
    {
        [Fact]
        public void Named_classification_buffer_loads_once_finds_by_code_and_reloads_after_refresh()
        {
            var container = new UnityContainer();
            container.RegisterInstance<ISettingsProvider>(new XmlSettingsProvider(new XmlReader()));
            container.RegisterClassificationBuffer<CountingClassificationProvider>("Products");
            CountingClassificationProvider.Calls = 0;

            var buffer = container.Resolve<IClassificationBuffer>("Products");
            Assert.Same(buffer, container.Resolve<IClassificationBuffer>("Products"));
            Assert.Equal(new[] { "czerwony", "zielony" }, buffer.GetClassification("kolor").Values);
            Assert.Null(buffer.GetClassification("ROZMIAR"));
            Assert.Equal(2, buffer.GetClassifications().Count);
            Assert.Equal(1, CountingClassificationProvider.Calls);

            buffer.Refresh();
            buffer.GetClassifications();
            Assert.Equal(2, CountingClassificationProvider.Calls);
            Assert.False(container.IsRegistered<IClassificationBuffer>("Sales"));
        }
    }
}
