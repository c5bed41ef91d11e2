/*
 * Keeps a pool of logged-in ITG application instances for the FKF application users from the
 * settings. PerformAction finds the current session's user, waits on that user's semaphore, takes
 * a free instance of that user or logs in a new one, runs the action with the instance and its
 * child container, and then frees the instance. The lock on instances guards both the instance
 * list and the semaphore map. Instances stay in the pool until CloseAll or Dispose logs them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrilaDex.ITG.Objects;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.ITGConnection.Interfaces;
using PrilaDex.WebAPI.ITGConnection.Objects;
using Unity;

namespace PrilaDex.WebAPI.ITGConnection
{
    /// <summary>
    /// Pula instancji ITG: każdy użytkownik aplikacji modułu FKF ma najwyżej InstancesNumber instancji;
    /// akcja czeka na wolną instancję użytkownika bieżącej sesji.
    /// </summary>
    public class ItgConnectionPool : IItgConnectionPool, IDisposable
    {
        public const string MODULE = "FKF";

        private readonly IUnityContainer unityContainer;
        private readonly ISettingsProvider settingsProvider;
        private readonly IPasswordEncrypter passwordEncrypter;
        /// <summary>
        /// One semaphore per login, compared without regard to case. Its count is fixed when it is
        /// created, so a later change of InstancesNumber does not affect an existing entry.
        /// </summary>
        private readonly Dictionary<string, SemaphoreSlim> limits = new Dictionary<string, SemaphoreSlim>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Instance> instances = new List<Instance>();
        /// <summary>
        /// Last seed handed out. It is incremented atomically, so the first instance gets 1.
        /// </summary>
        private int seed;

        public ItgConnectionPool(IUnityContainer unityContainer, ISettingsProvider settingsProvider, IPasswordEncrypter passwordEncrypter)
        {
            this.unityContainer = unityContainer;
            this.settingsProvider = settingsProvider;
            this.passwordEncrypter = passwordEncrypter;
        }

        public void PerformAction(Action<ITGApplication, IUnityContainer> action, CancellationToken cancellationToken = default)
        {
            var user = CurrentUser();
            SemaphoreSlim limit;
            // The semaphore is created under the lock so that two first calls for the same login
            // share one semaphore.
            lock (instances)
            {
                if (!limits.TryGetValue(user.Login, out limit))
                {
                    // A configured count of zero or less still allows one instance. For example,
                    // InstancesNumber 0 gives a semaphore of 1 and 3 gives 3.
                    var count = Math.Max(1, user.InstancesNumber);
                    limits[user.Login] = limit = new SemaphoreSlim(count, count);
                }
            }

            // Blocks until the user has a free slot. If cancelled, this throws before the try
            // block, so no slot is released that was never taken.
            limit.Wait(cancellationToken);
            Instance instance = null;
            try
            {
                lock (instances)
                {
                    // The instance is found and marked busy inside the lock, so two callers cannot
                    // take the same instance.
                    instance = instances.FirstOrDefault(i => !i.Busy && string.Equals(i.User, user.Login, StringComparison.OrdinalIgnoreCase));
                    if (instance != null)
                    {
                        instance.Busy = true;
                    }
                }
                // A new instance is logged in only when all of the user's instances are busy.
                // Because the semaphore caps how many callers can be here at once, the number of
                // instances per user grows only up to the semaphore count.
                if (instance == null)
                {
                    instance = CreateInstance(user);
                }
                // The action runs outside the lock, so other users and other free instances are
                // not held up while it works.
                action(instance.Application, instance.Container);
            }
            finally
            {
                // If login failed, instance is still null and only the slot is released.
                if (instance != null)
                {
                    instance.Busy = false;
                }
                limit.Release();
            }
        }

        public void CloseAll()
        {
            List<Instance> all;
            lock (instances)
            {
                // A snapshot is taken and the list cleared under the lock. Logging out and
                // disposing then happen outside it, so slow logouts do not block other callers.
                all = instances.ToList();
                instances.Clear();
            }
            foreach (var instance in all)
            {
                instance.Application.Wyloguj();
                instance.Application.Dispose();
                instance.Container.Dispose();
            }
        }

        public IEnumerable<ItgInstanceInfo> InfoAboutInstances()
        {
            lock (instances)
            {
                // ToList runs the projection while the lock is held. A lazy Select would read the
                // list after the lock was released.
                return instances.Select(i => new ItgInstanceInfo
                {
                    Seed = i.Seed.ToString(),
                    Firm = i.Application.firma,
                    User = i.User,
                }).ToList();
            }
        }

        public void Dispose()
        {
            CloseAll();
        }

        private UserInformation CurrentUser()
        {
            // A null result from the settings is treated as an empty list. With no FKF users
            // configured, every action fails here.
            var appUsers = settingsProvider.GetUserInformations(MODULE) ?? new List<UserInformation>();
            if (appUsers.Count == 0)
            {
                throw new InvalidOperationException("Nie zdefiniowano użytkowników aplikacji programu Finanse i Księgowość w pliku konfiguracyjnym.");
            }

            // Without a registered session factory or a current session, the first configured user
            // is used.
            if (unityContainer.IsRegistered<ISessionFactory>() && unityContainer.Resolve<ISessionFactory>().TryGetCurrentSession(out var session) && session != null)
            {
                // The session is matched to a user by application GUID. If none matches, the first
                // configured user is used.
                return appUsers.FirstOrDefault(u => u.ApplicationGuid == session.AppGuid) ?? appUsers[0];
            }
            return appUsers[0];
        }

        private Instance CreateInstance(UserInformation user)
        {
            var application = new ITGApplication();
            // An empty stored password is passed as empty; any other value is decrypted first.
            var password = string.IsNullOrEmpty(user.Password) ? string.Empty : passwordEncrypter.Decrypt(user.Password);
            // A non-zero result from Zaloguj means the login failed. The exception carries the
            // application's error text, and nothing is added to the pool.
            if (application.Zaloguj(settingsProvider.GetString(MODULE, "Server"), settingsProvider.GetString(MODULE, "Database"), user.Login, password) != 0)
            {
                throw new InvalidOperationException($"Nie udało się zalogować użytkownika '{user.Login}' do programu Finanse i Księgowość. {application.blad}");
            }

            // The child container holds this instance's ITGApplication, so objects resolved from
            // it within an action use the instance the action received.
            var container = unityContainer.CreateChildContainer();
            container.RegisterInstance(application);
            // The instance is created already busy, so it is never handed to another caller before
            // the current action ends.
            var instance = new Instance { Seed = Interlocked.Increment(ref seed), Application = application, Container = container, User = user.Login, Busy = true };
            lock (instances)
            {
                instances.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// One pool entry. Busy means an action is running on it, and User is the login it was
        /// created for and is matched on.
        /// </summary>
        private class Instance
        {
            public int Seed { get; set; }
            public ITGApplication Application { get; set; }
            public IUnityContainer Container { get; set; }
            public string User { get; set; }
            public bool Busy { get; set; }
        }
    }
}
