using System;
using System.Windows.Forms;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Configurator.Interfaces;
using PrilaDex.WebAPI.Configurator.Services;
using PrilaDex.WebAPI.Configurator.UI;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using Unity;

namespace PrilaDex.WebAPI.Configurator
{
    internal static class Program
    {
        /// <summary>
        /// Konfigurator WebAPI: edycja WebAPI.config, instalacja i sterowanie usługą
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The container is disposed only after the main form's message loop ends, so the
            // singletons live for the whole session.
            using (var container = CreateContainer())
            {
                Application.Run(new FormConfigurator(container));
            }
        }

        /// <summary>
        /// Usługi konfiguratora
        /// </summary>
        internal static IUnityContainer CreateContainer()
        {
            var container = new UnityContainer();
            // Reader and writer are transient, so every resolve creates a new instance. All other
            // services are single shared instances.
            container.RegisterType<IXmlWriter, XmlWriter>();
            container.RegisterType<IXmlReader, XmlReader>();
            container.RegisterSingleton<IPasswordEncrypter, PasswordEncrypter>();
            container.RegisterSingleton<IConfiguratorService, ConfiguratorService>();
            container.RegisterSingleton<INetworkService, NetworkService>();
            container.RegisterSingleton<IWindowsServiceInstaller, WindowsServiceInstaller>();
            container.RegisterSingleton<IHmInstallPath, HmInstallPath>();
            return container;
        }
    }
}
