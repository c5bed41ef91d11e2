// Stand-in for Microsoft.Owin.Hosting's WebApp (Microsoft.Owin.Hosting is not served): an HttpListener self-host.
namespace Microsoft.Owin.Hosting
{
    using System;
    using global::Owin;
    using Microsoft.Owin.Builder;

    /// <summary>
    /// Builds the pipeline and always serves it through HttpListenerServer, whereas
    /// Microsoft.Owin.Hosting's WebApp loads a server factory, by default
    /// Microsoft.Owin.Host.HttpListener.
    /// </summary>
    public static class WebApp
    {
        public static IDisposable Start(string url, Action<IAppBuilder> startup) => Start(new StartOptions(url), startup);

        public static IDisposable Start<TStartup>(string url) where TStartup : new() => Start<TStartup>(new StartOptions(url));

        public static IDisposable Start<TStartup>(StartOptions options) where TStartup : new()
        {
            var startup = new TStartup();
            var configuration = typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) })
                ?? throw new MissingMethodException(typeof(TStartup).FullName, "Configuration");
            return Start(options, app => configuration.Invoke(startup, new object[] { app }));
        }

        public static IDisposable Start(StartOptions options, Action<IAppBuilder> startup)
        {
            var app = new AppBuilder();
            startup(app);
            var server = new HttpListenerServer(app.Build(), options.Urls);
            server.Start();
            return server;
        }
    }
}
