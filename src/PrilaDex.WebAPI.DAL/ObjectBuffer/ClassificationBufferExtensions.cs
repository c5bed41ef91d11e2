using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Services;
using Unity;
using Unity.Lifetime;

namespace PrilaDex.WebAPI.ObjectBuffer
{
    /// <summary>
    /// Rejestracja bufora klasyfikacji pod nazwą (nazwa = nazwa walidatora klasyfikacji modułu).
    /// </summary>
    public static class ClassificationBufferExtensions
    {
        /// <summary>
        /// Rejestruje <typeparamref name="TProvider"/> jako nazwany <see cref="IClassificationProvider"/> oraz
        /// jednokrotnie tworzony nazwany <see cref="IClassificationBuffer"/> nad nim.
        /// </summary>
        public static IUnityContainer RegisterClassificationBuffer<TProvider>(this IUnityContainer container, string name)
            where TProvider : IClassificationProvider
        {
            container.RegisterType<IClassificationProvider, TProvider>(name);
            container.RegisterFactory<IClassificationBuffer>(name,
                c => new ClassificationBuffer(c.Resolve<IClassificationProvider>(name), c.Resolve<ISettingsProvider>()),
                new ContainerControlledLifetimeManager());
            return container;
        }
    }
}
