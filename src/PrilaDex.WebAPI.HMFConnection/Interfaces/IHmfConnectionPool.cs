using System;
using System.Collections.Generic;
using System.Threading;
using PrilaDex.HMF.Objects;
using Unity;

namespace PrilaDex.WebAPI.HMFConnection.Interfaces
{
    /// <summary>
    /// Pula instancji programu Handel: instancje zalogowane jako użytkownicy aplikacji z WebAPI.config
    /// (najwyżej InstancesNumber na użytkownika).
    /// </summary>
    public interface IHmfConnectionPool
    {
        /// <summary>
        /// Wykonuje akcję na wolnej instancji użytkownika bieżącej sesji; obiekty programu Handel rozwiązuje się
        /// z przekazanego kontenera (z zarejestrowaną fabryką <see cref="CHFactory"/> instancji).
        /// </summary>
        void PerformAction(Action<CHFactory, IUnityContainer> action, CancellationToken cancellationToken = default);

        /// <summary>Wylogowuje i zamyka wszystkie instancje.</summary>
        void CloseAll();

        IEnumerable<HmfInstanceInfo> InstancesInfo();

        /// <summary>
        /// Zamyka niesprawne instancje: wykonujące akcję dłużej niż maxRealizationTime, wolne nieodpowiadające na ping
        /// w czasie maxPingTime, a przy btrvIsFaulty także te, na których akcja zakończyła się błędem BTRV; w ich miejsce
        /// uruchamia nowe instancje tych samych użytkowników (nieudane uruchomienie ponawia po retryAfter).
        /// </summary>
        /// <returns>Zamknięte instancje.</returns>
        IEnumerable<HmfInstanceInfo> ReplaceFaulty(TimeSpan maxRealizationTime, TimeSpan maxPingTime, TimeSpan retryAfter, bool btrvIsFaulty);
    }
}
