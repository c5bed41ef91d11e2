using System;
using System.Collections.Generic;
using System.Threading;
using PrilaDex.ITG.Objects;
using PrilaDex.WebAPI.ITGConnection.Objects;
using Unity;

namespace PrilaDex.WebAPI.ITGConnection.Interfaces
{
    /// <summary>
    /// Pula instancji ITG programu Finanse i Księgowość (użytkownicy aplikacji modułu FKF z WebAPI.config,
    /// najwyżej InstancesNumber instancji na użytkownika).
    /// </summary>
    public interface IItgConnectionPool
    {
        void PerformAction(Action<ITGApplication, IUnityContainer> action, CancellationToken cancellationToken = default);

        void CloseAll();

        IEnumerable<ItgInstanceInfo> InfoAboutInstances();
    }
}
