using PrilaDex.HMF.Objects;
using Unity;
using Unity.Extension;

namespace PrilaDex.WebAPI.HMFConnection.Attributes
{
    /// <summary>
    /// Rozszerzenie kontenera dla opcjonalnych zależności programu Handel: obiekty programu Handel
    /// (<see cref="CHFactory"/> i pochodne) są dostępne tylko w kontenerze instancji przekazywanym przez
    /// <see cref="Interfaces.IHmfConnectionPool.PerformAction"/>; w kontenerze głównym nie są rejestrowane.
    /// </summary>
    public class HMFOptionalDependencyExtension : UnityContainerExtension
    {
        protected override void Initialize()
        {
        }
    }
}
