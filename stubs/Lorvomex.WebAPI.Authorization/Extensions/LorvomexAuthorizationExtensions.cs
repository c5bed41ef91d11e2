// Stand-in for Lorvomex.WebAPI.Authorization's Unity registration (the library is not served).
namespace Lorvomex.WebAPI.Authorization.Extensions
{
    using Lorvomex.WebAPI.Authorization.Services;
    using Unity;

    public static class LorvomexAuthorizationExtensions
    {
        public static IUnityContainer RegisterLorvomexAuthorization(this IUnityContainer container)
        {
            container.RegisterSingleton<IMsalTokenService, MsalTokenService>();
            return container;
        }
    }
}
