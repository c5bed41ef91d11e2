using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Services;
using Unity;

namespace PrilaDex.WebAPI.Core.Extensions
{
    public static class LegacyLoggingExtension
    {
        /// <summary>
        /// Rejestracja interfejsów logowania legacy. Na bazie tych interfejsów zostaną zaimplementowane 
        /// loggery Mirosoft.Extensions.Logging.ILogger.
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public static IUnityContainer ConfigureLegacyLogging(this IUnityContainer container)
        {
            container.RegisterSingleton<ILogService, LogServiceIloggerAdapter>();
            container.RegisterSingleton<IMessageBus, LogServiceIloggerAdapter>();

            return container;
        }
    }
}
