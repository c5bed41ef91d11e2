using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Services;
using PrilaDex.WebAPI.ObjectBuffer;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using Unity;
using Unity.Injection;

namespace PrilaDex.WebAPI.Module.Common.Extensions
{
    /// <summary>
    /// Rejestracja bufora klasyfikacji (wymiarów) modułu.
    /// </summary>
    public static class ClassificationBufferExtensions
    {
        /// <summary>
        /// Rejestruje bufor klasyfikacji z dostawcą <typeparamref name="TProvider"/> oraz walidator wymiarów pod nazwą <paramref name="code"/>.
        /// </summary>
        public static IUnityContainer UseClassificationBuffer<TProvider>(this IUnityContainer container, string code) where TProvider : IClassificationProvider
        {
            container.RegisterClassificationBuffer<TProvider>(code);
            container.RegisterSingleton<IClassificationValidator, ClassificationValidator>(code,
                new InjectionConstructor(new ResolvedParameter<IClassificationBuffer>(code)));
            return container;
        }
    }
}
