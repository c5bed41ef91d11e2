namespace PrilaDex.WebAPI;

using Core.Interfaces;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Unity;

public class Startup
{
    private ILogger _logger;
    private IUnityContainer unityContainer;
    private ICommonSettingsProvider commonSettingsProvider;

    static Startup()
    {
        JsonConvert.DefaultSettings = () => new JsonSerializerSettings() { MaxDepth = 128 };
    }
}
