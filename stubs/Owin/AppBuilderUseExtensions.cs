// Stand-in for Microsoft.Owin's AppBuilderUseExtensions (Microsoft.Owin is not served).
namespace Owin
{
    public static class AppBuilderUseExtensions
    {
        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args)
        {
            return app.Use(typeof(T), args);
        }
    }
}
