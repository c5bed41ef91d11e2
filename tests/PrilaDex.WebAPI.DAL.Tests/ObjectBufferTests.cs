/*
 * Checks that registering a classification buffer under a module name wires both a validator and a
 * buffer under that name. The test also checks that the provider is queried once until the buffer
 * is refreshed, and that other names get nothing. CountingClassificationProvider serves two fixed
 * classifications and counts its calls in a static field. The test resets that field after setup,
 * so only loads caused by resolving and validating are counted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.ModelBinding;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Common.Interfaces;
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
        /// <summary>
        /// Static, so the count is shared by whichever provider instances the container creates;
        /// reset it before measuring.
        /// </summary>
        public static int Calls;
        /// <summary>
        /// Builds a new list on each call: KOLOR has two dictionary entries with lower-case keys
        /// and capitalised names, and WAGA has no dictionary values.
        /// </summary>
        public List<BufferedClassification> GetClassifications()
        {
            Calls++;
            return new List<BufferedClassification>
            {
                new BufferedClassification { Oid = 1, Code = "KOLOR", Name = "Kolor", Values = { ["czerwony"] = "Czerwony", ["zielony"] = "Zielony" } },
                new BufferedClassification { Oid = 2, Code = "WAGA", Name = "Waga" },
            };
        }
    }

    public class ObjectBufferTests
    {
        [Fact]
        public void Module_classification_buffer_feeds_its_named_validator_and_reloads_after_refresh()
        {
            var container = new UnityContainer();
            container.RegisterInstance<ISettingsProvider>(new XmlSettingsProvider(new XmlReader()));
            container.UseClassificationBuffer<CountingClassificationProvider>("Products");
            // Reset after registration, so the asserts below count only the loads that resolving
            // and validating trigger.
            CountingClassificationProvider.Calls = 0;

            var validator = container.Resolve<IClassificationValidator>("Products");
            var modelState = new ModelStateDictionary();
            // Four cases: a lower-case code with a matching dictionary name, a value that is not
            // among KOLOR's entries, an unknown code, and a classification without a dictionary.
            validator.Validate(ref modelState, new List<Dimension>
            {
                new Dimension { Code = "kolor", DictionaryValue = "Zielony" },
                new Dimension { Code = "KOLOR", DictionaryValue = "niebieski" },
                new Dimension { Code = "ROZMIAR", Value = "XL" },
                new Dimension { Code = "WAGA", Value = "12" },
            });

            // Only index 1 (niebieski is no KOLOR value) and index 2 (ROZMIAR is unknown) fail;
            // index 0 passes despite its lower-case code, and index 3 passes with a plain value.
            // Keys are sorted, so the check does not depend on the order in which errors are
            // added.
            Assert.Equal(new[] { "[1].DictionaryValue", "[2].Code" }, modelState.Where(x => x.Value.Errors.Any()).Select(x => x.Key).OrderBy(x => x));
            var buffer = container.Resolve<IClassificationBuffer>("Products");
            // The same instance comes back on each resolve, so the buffer is shared per name.
            Assert.Same(buffer, container.Resolve<IClassificationBuffer>("Products"));
            // The validator and both resolves together caused one provider call: the data is
            // loaded once and then reused.
            Assert.Equal(1, CountingClassificationProvider.Calls);

            // Refresh reloads from the provider, which raises the count to 2.
            buffer.Refresh();
            Assert.Equal(2, buffer.GetClassifications().Count);
            Assert.Equal(2, CountingClassificationProvider.Calls);
            Assert.False(container.IsRegistered<IClassificationValidator>("Sales"));
        }
    }
}
