using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.HMFConnection.Services
{
    /// <summary>
    /// Pula instancji programu Handel. Każdy użytkownik aplikacji (ApplicationUsers modułu HMF w WebAPI.config)
    /// ma własne instancje, najwyżej InstancesNumber; akcja czeka na wolną instancję użytkownika bieżącej sesji.
    /// </summary>
    public class HmfConnectionPool : IHmfConnectionPool, IDisposable
    {
        public const string MODULE = "HMF";

        private readonly IUnityContainer unityContainer;
        private readonly ISettingsProvider settingsProvider;
        private readonly IPasswordEncrypter passwordEncrypter;
        private readonly ILogService logService;
        private readonly Dictionary<string, UserInstances> users = new Dictionary<string, UserInstances>(StringComparer.OrdinalIgnoreCase);
        private int seed;

        public HmfConnectionPool(IUnityContainer unityContainer, ISettingsProvider settingsProvider, IPasswordEncrypter passwordEncrypter, ILogService logService)
        {
            this.unityContainer = unityContainer;
            this.settingsProvider = settingsProvider;
            this.passwordEncrypter = passwordEncrypter;
            this.logService = logService;
        }

        public void PerformAction(Action<CHFactory, IUnityContainer> action, CancellationToken cancellationToken = default)
        {
            var user = CurrentUser();
            UserInstances userInstances;
            lock (users)
            {
                if (!users.TryGetValue(user.Login, out userInstances))
                {
                    users[user.Login] = userInstances = new UserInstances(Math.Max(1, user.InstancesNumber));
                }
            }

            var instance = userInstances.Acquire(cancellationToken, () => CreateInstance(user));
            try
            {
                action(instance.Factory, instance.Container);
            }
            finally
            {
                userInstances.Release(instance);
            }
        }

        public void CloseAll()
        {
            List<UserInstances> all;
            lock (users)
            {
                all = users.Values.ToList();
                users.Clear();
            }
            foreach (var userInstances in all)
            {
                userInstances.CloseAll();
            }
        }

        public IEnumerable<HmfInstanceInfo> InstancesInfo()
        {
            lock (users)
            {
                return users.Values.SelectMany(u => u.Instances()).Select(i => i.Info()).OrderBy(i => i.Seed).ToList();
            }
        }

        public void Dispose()
        {
            CloseAll();
        }

        /// <summary>
        /// Użytkownik aplikacji bieżącej sesji; poza sesją (zadania harmonogramu) pierwszy użytkownik modułu.
        /// </summary>
        private UserInformation CurrentUser()
        {
            var appUsers = settingsProvider.GetUserInformations(MODULE) ?? new List<UserInformation>();
            if (appUsers.Count == 0)
            {
                throw new InvalidOperationException("Nie zdefiniowano użytkowników aplikacji programu Handel w pliku konfiguracyjnym.");
            }

            if (unityContainer.IsRegistered<ISessionFactory>() && unityContainer.Resolve<ISessionFactory>().TryGetCurrentSession(out var session) && session != null)
            {
                var user = appUsers.FirstOrDefault(u => u.ApplicationGuid == session.AppGuid);
                if (user != null)
                {
                    return user;
                }
            }
            return appUsers[0];
        }

        private HmfInstance CreateInstance(UserInformation user)
        {
            var factory = new CHFactory();
            var password = string.IsNullOrEmpty(user.Password) ? string.Empty : passwordEncrypter.Decrypt(user.Password);
            if (factory.Zaloguj(settingsProvider.GetString(MODULE, "Server"), settingsProvider.GetString(MODULE, "Database"), user.Login, password) != 0)
            {
                var reason = string.Join(" ", factory.Komunikaty.Select(k => k.tresc));
                factory.Dispose();
                throw new HmfLoginException(user.Login, reason);
            }

            var container = unityContainer.CreateChildContainer();
            container.RegisterInstance(factory);
            var instance = new HmfInstance(Interlocked.Increment(ref seed), factory, container, user.Login);
            logService?.Info($"Uruchomiono instancję {instance.Seed} programu Handel dla użytkownika {user.Login}.");
            return instance;
        }

        /// <summary>
        /// Instancje jednego użytkownika: wolne, zajęte i semafor ograniczający ich liczbę.
        /// </summary>
        private class UserInstances
        {
            private readonly SemaphoreSlim semaphore;
            private readonly Stack<HmfInstance> free = new Stack<HmfInstance>();
            private readonly List<HmfInstance> all = new List<HmfInstance>();

            public UserInstances(int instancesNumber)
            {
                semaphore = new SemaphoreSlim(instancesNumber, instancesNumber);
            }

            public HmfInstance Acquire(CancellationToken cancellationToken, Func<HmfInstance> create)
            {
                semaphore.Wait(cancellationToken);
                try
                {
                    HmfInstance instance;
                    lock (all)
                    {
                        instance = free.Count > 0 ? free.Pop() : null;
                    }
                    if (instance == null)
                    {
                        instance = create();
                        lock (all)
                        {
                            all.Add(instance);
                        }
                    }
                    instance.IsBusy = true;
                    return instance;
                }
                catch
                {
                    semaphore.Release();
                    throw;
                }
            }

            public void Release(HmfInstance instance)
            {
                instance.IsBusy = false;
                lock (all)
                {
                    if (all.Contains(instance))
                    {
                        free.Push(instance);
                    }
                }
                semaphore.Release();
            }

            public List<HmfInstance> Instances()
            {
                lock (all)
                {
                    return all.ToList();
                }
            }

            public void CloseAll()
            {
                List<HmfInstance> instances;
                lock (all)
                {
                    instances = all.ToList();
                    all.Clear();
                    free.Clear();
                }
                foreach (var instance in instances)
                {
                    instance.Dispose();
                }
            }
        }
    }
}
