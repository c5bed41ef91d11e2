/*
 * Installer run by InstallUtil that registers the service under LocalSystem with automatic start.
 * The name defaults to DefaultServiceName. A servicename install parameter overrides both the
 * service name and the display name. The override is applied just before both install and
 * uninstall, so the two act on the same service.
 */
namespace PrilaDex.WebAPI.WindowsService;

using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

/// <summary>
/// Instalator usługi dla InstallUtil / ManagedInstallerClass (konfigurator przekazuje /servicename=...).
/// </summary>
[RunInstaller(true)]
public class SageWebAPIInstaller : Installer
{
    private readonly ServiceInstaller _serviceInstaller;

    public SageWebAPIInstaller()
    {
        var processInstaller = new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem };
        _serviceInstaller = new ServiceInstaller
        {
            ServiceName = SageWebAPI.DefaultServiceName,
            DisplayName = SageWebAPI.DefaultServiceName,
            StartType = ServiceStartMode.Automatic,
        };
        Installers.Add(processInstaller);
        Installers.Add(_serviceInstaller);
    }

    protected override void OnBeforeInstall(IDictionary savedState)
    {
        // The name is set before the base call, which raises the BeforeInstall event, so handlers
        // of that event see the final name.
        SetServiceName();
        base.OnBeforeInstall(savedState);
    }

    protected override void OnBeforeUninstall(IDictionary savedState)
    {
        // Uninstall needs the same servicename value that was used at install; without it,
        // uninstall targets the default name.
        SetServiceName();
        base.OnBeforeUninstall(savedState);
    }

    private void SetServiceName()
    {
        // If Context is null, or the parameter is missing or empty, the default name is kept.
        var serviceName = Context?.Parameters["servicename"];
        if (!string.IsNullOrEmpty(serviceName))
        {
            _serviceInstaller.ServiceName = serviceName;
            _serviceInstaller.DisplayName = serviceName;
        }
    }
}
