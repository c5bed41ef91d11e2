/*
 * Wires the online licensing module into a Unity container and reads the user-session limit from a
 * licensed functionality.
 */
using System.Linq;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using Unity;
using Unity.Lifetime;

namespace PrilaDex.WebAPI.Core.Extensions
{
    public static class OnlineLicencingUnityContainerExtensions
    {
        public static IUnityContainer AddOnlineLicencing(this IUnityContainer unityContainer)
        {
            // Registered with a container-controlled lifetime, so the resolved module is the same
            // instance the container hands out later.
            unityContainer.RegisterType<OnlineLicencing.WebApiLicencingModule>(new ContainerControlledLifetimeManager());

            var onlineLicenceingModule = unityContainer.Resolve<OnlineLicencing.WebApiLicencingModule>();
            onlineLicenceingModule.RegisterBaseTypes(unityContainer);
            onlineLicenceingModule.RegisterExtendedTypes(unityContainer);

            return unityContainer;
        }

        /// <summary>
        /// Zwraca ilość dozwolonych sesji użytkowników.
        /// </summary>
        /// <param name="functionality"></param>
        /// <returns></returns>
        public static int? GetSessionLimit(this Functionality functionality)
        {
            // A missing Numbers list, a missing key or a null value all become an empty string,
            // which fails to parse and yields null. "5" gives 5, and the first matching key wins.
            var sessionsValue = functionality.Numbers?.FirstOrDefault(n => n.Key == "AktywneSesjeUzytkownikow")?.Value ?? "";

            if (int.TryParse(sessionsValue, out int sessionLimit))
                return sessionLimit;

            return null;
        }
    }
}
