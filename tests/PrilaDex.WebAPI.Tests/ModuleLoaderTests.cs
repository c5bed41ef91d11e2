/*
 * Compiles two small module assemblies at run time into a Modules/TST folder beside the entry
 * assembly, then loads them with the program's ModuleLoader on a child container. The test checks
 * that only the module whose GetLicence returns true is returned and configured. It also checks
 * that both the loader and the modules assemblies resolver see that module's assembly, and that a
 * second load of the same code returns nothing.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Core.Interfaces;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Tests
{
    [Collection("server")]
    public class ModuleLoaderTests
    {
        private readonly ServerFixture _server;

        public ModuleLoaderTests(ServerFixture server) => _server = server;

        [Fact]
        public void Loader_configures_a_licensed_module_from_Modules_code_and_skips_an_unlicensed_one()
        {
            // Deleting the folder first removes dlls from earlier runs, which would otherwise also
            // be found and break the Single assertions.
            var folder = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Modules", "TST");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }

            Directory.CreateDirectory(folder);
            CompileModule(folder, "Licensed", true);
            CompileModule(folder, "Unlicensed", false);
            // Registrations made by the modules go into a child container, which leaves the shared
            // fixture container unchanged.
            var container = _server.Container.CreateChildContainer();
            var loader = new ModuleLoader(container.Resolve<ILogger>(), container, container.Resolve<ICommonSettingsProvider>());

            var loaded = loader.LoadAndRegisterModules("TST").ToList();

            Assert.Equal("Licensed", loaded.Single().Description.ModuleName);
            Assert.Equal("configured", container.Resolve<string>("Probe.Licensed"));
            // The unlicensed module was never configured, so its probe key was never registered.
            Assert.False(container.IsRegistered<string>("Probe.Unlicensed"));
            Assert.Equal(loaded.Single().Assembly, loader.LoadedModules.Single().Assembly);
            Assert.Contains(loaded.Single().Assembly, new ModulesAssembliesResolver(loader).GetAssemblies());
            // Loading a code that is already loaded returns an empty sequence.
            Assert.Empty(loader.LoadAndRegisterModules("TST"));
        }

        // A module dll as ModuleLoader finds it: *.WebAPI.Module.*.dll with one IApiModule whose Configure registers into the container.
        private static void CompileModule(string folder, string name, bool licensed)
        {
            // The NAME and LICENSED placeholders are replaced in the source text. Each module
            // therefore registers its probe under its own key and reports its own licence result.
            var source = @"
public class ProbeModule : PrilaDex.WebAPI.Core.Interfaces.IApiModule
{
    private readonly Unity.IUnityContainer container;
    public ProbeModule(Unity.IUnityContainer container) { this.container = container; }
    public string ModuleName { get { return ""NAME""; } }
    public System.Version ModuleVersion { get { return new System.Version(1, 0); } }
    public void Configure() { Unity.UnityContainerExtensions.RegisterInstance<string>(container, ""Probe.NAME"", ""configured""); }
    public bool GetLicence() { return LICENSED; }
}".Replace("NAME", name).Replace("LICENSED", licensed ? "true" : "false");
            // References System plus the assemblies that declare IApiModule and Unity's container
            // and extension types. A fresh GUID in the file name makes every compile write a new
            // file, and the name ends in .WebAPI.Module.<name>.dll.
            var parameters = new CompilerParameters(new[]
            {
                "System.dll", typeof(IApiModule).Assembly.Location, typeof(IUnityContainer).Assembly.Location,
                typeof(UnityContainerExtensions).Assembly.Location,
            }, Path.Combine(folder, $"Probe{Guid.NewGuid():N}.WebAPI.Module.{name}.dll"));
            var result = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            // The compiler errors become the assertion message, so a broken source shows its error
            // text.
            Assert.False(result.Errors.HasErrors, string.Join("\n", result.Errors.Cast<CompilerError>()));
        }
    }
}
