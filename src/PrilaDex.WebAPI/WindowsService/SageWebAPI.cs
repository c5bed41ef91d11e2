/*
 * Windows service wrapper around AppHosting. OnStart builds a new Unity container and runs
 * Initialize, then Start. OnStop and OnShutdown both end in AppHosting.Stop.
 */
namespace PrilaDex.WebAPI.WindowsService;

using System;
using System.ServiceProcess;
using Microsoft.Extensions.Logging;
using Unity;

/// <summary>
/// Usługa Windows uruchamiająca WebAPI tak samo jak tryb konsolowy (DEBUG).
/// </summary>
public class SageWebAPI : ServiceBase
{
    public const string DefaultServiceName = "SageWebAPI";

    private AppHosting _hostingService;

    public SageWebAPI()
    {
        ServiceName = DefaultServiceName;
        CanStop = true;
        CanShutdown = true;
    }

    protected override void OnStart(string[] args)
    {
        var container = UnityConfig.CreateUnityContainer();
        try
        {
            _hostingService = new AppHosting();
            _hostingService.Initialize(container);
            _hostingService.Start();
        }
        catch (Exception e)
        {
            // The failure is logged through the container's logger and rethrown, so the service
            // control manager records that the start failed.
            container.Resolve<ILogger>()?.LogError(e, e.Message);
            throw;
        }
    }

    protected override void OnStop()
    {
        // _hostingService is still null if building the container in OnStart threw.
        _hostingService?.Stop();
    }

    protected override void OnShutdown()
    {
        OnStop();
    }
}
