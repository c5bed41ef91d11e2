/*
 * Runs actions on logged-in Handel program instances, with a separate pool for each configured
 * login. PerformAction finds the session's user and gets or creates that user's UserInstances
 * under the users lock. It then acquires a free instance, or logs in a new one, within a semaphore
 * sized by InstancesNumber, runs the action and releases the instance. ReplaceFaulty is a
 * supervision pass: it removes and disposes instances whose action has run too long, or free ones
 * that are BTRV-flagged or fail a ping, and then starts their successors. The users lock guards
 * the map, each UserInstances locks its own `all` list, and instances are disposed outside both
 * locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Exceptions;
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
        /// <summary>
        /// Settings section read for the user list, Server and Database.
        /// </summary>
        public const string MODULE = "HMF";

        private readonly IUnityContainer unityContainer;
        private readonly ISettingsProvider settingsProvider;
        private readonly IPasswordEncrypter passwordEncrypter;
        private readonly ILogService logService;
        /// <summary>
        /// Keys ignore case, so logins "ADMIN" and "admin" share one pool.
        /// </summary>
        private readonly Dictionary<string, UserInstances> users = new Dictionary<string, UserInstances>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Incremented with Interlocked in CreateInstance, so instances of all users get distinct
        /// increasing numbers starting at 1.
        /// </summary>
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
                // Lookup and insert share one lock, so concurrent first calls for a login get the
                // same UserInstances; its slot count is fixed at creation until CloseAll empties
                // the map.
                if (!users.TryGetValue(user.Login, out userInstances))
                {
                    users[user.Login] = userInstances = new UserInstances(user);
                }
            }

            // Blocks while all of the user's slots are taken; a cancelled token stops the wait
            // with OperationCanceledException.
            var instance = userInstances.Acquire(cancellationToken, () => CreateInstance(user));
            try
            {
                action(instance.Factory, instance.Container);
            }
            catch (ModelStateIsInvalidException e) when (e.IsBtrv1())
            {
                // The exception filter marks only BTRV failures, so ReplaceFaulty can dispose this
                // instance when btrvIsFaulty is set; other exceptions pass unmarked.
                instance.BtrvError = true;
                throw;
            }
            finally
            {
                userInstances.Release(instance);
            }
        }

        /// <summary>
        /// Empties the map under the lock and disposes instances outside it, busy ones included;
        /// the next PerformAction builds fresh pools.
        /// </summary>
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
                // Holds the users lock while each pool takes its own lock, which keeps the lock
                // order users then `all`.
                return users.Values.SelectMany(u => u.Instances()).Select(i => i.Info()).OrderBy(i => i.Seed).ToList();
            }
        }

        public IEnumerable<HmfInstanceInfo> ReplaceFaulty(TimeSpan maxRealizationTime, TimeSpan maxPingTime, TimeSpan retryAfter, bool btrvIsFaulty)
        {
            List<UserInstances> all;
            lock (users)
            {
                all = users.Values.ToList();
            }

            var replaced = new List<HmfInstanceInfo>();
            foreach (var userInstances in all)
            {
                foreach (var instance in userInstances.Instances())
                {
                    // Read once, so the same value decides the verdict and lets Remove refuse if
                    // the instance changed state in the meantime.
                    var started = instance.ActionStarted;
                    var info = instance.Info();
                    // A busy instance is faulty after maxRealizationTime, e.g. 6 minutes against a
                    // 5-minute limit; for a free one && binds before ||, so the ping runs only
                    // when the BTRV test does not already condemn it.
                    var faulty = started.HasValue
                        ? DateTime.Now - started.Value > maxRealizationTime
                        : btrvIsFaulty && instance.BtrvError || !PingReserved(userInstances, instance, maxPingTime);
                    // Disposes only on a successful Remove, so this pass disposes each instance at
                    // most once.
                    if (faulty && userInstances.Remove(instance, started))
                    {
                        instance.Dispose();
                        replaced.Add(info);
                    }
                }

                // A failed start is logged and the loop moves on to the next user.
                try
                {
                    userInstances.StartMissing(retryAfter, () => CreateInstance(userInstances.User));
                }
                catch (Exception e)
                {
                    logService?.Error($"Nie udało się uruchomić instancji programu Handel dla użytkownika {userInstances.User.Login}, ponowna próba za {retryAfter.TotalSeconds} s.", e);
                }
            }
            return replaced;
        }

        public void Dispose()
        {
            CloseAll();
        }

        /// <summary>
        /// Reserving takes a slot and pulls the instance out of free, so PerformAction cannot grab
        /// it mid-ping; one that cannot be reserved counts as healthy.
        /// </summary>
        private static bool PingReserved(UserInstances userInstances, HmfInstance instance, TimeSpan maxPingTime)
        {
            if (!userInstances.TryReserve(instance))
            {
                return true;
            }
            try
            {
                return instance.Ping(maxPingTime);
            }
            finally
            {
                userInstances.Unreserve(instance);
            }
        }

        /// <summary>
        /// Użytkownik aplikacji bieżącej sesji; poza sesją (zadania harmonogramu) pierwszy użytkownik modułu.
        /// </summary>
        private UserInformation CurrentUser()
        {
            // A null user list counts as empty, and an empty list throws.
            var appUsers = settingsProvider.GetUserInformations(MODULE) ?? new List<UserInformation>();
            if (appUsers.Count == 0)
            {
                throw new InvalidOperationException("Nie zdefiniowano użytkowników aplikacji programu Handel w pliku konfiguracyjnym.");
            }

            // Falls back to the first user when no session factory is registered, no session
            // exists or no user matches the session's AppGuid.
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
            // Only a non-empty password goes through the decrypter.
            var password = string.IsNullOrEmpty(user.Password) ? string.Empty : passwordEncrypter.Decrypt(user.Password);
            // A non-zero result counts as a failed login; its messages become the exception text
            // and the factory is disposed first.
            if (factory.Zaloguj(settingsProvider.GetString(MODULE, "Server"), settingsProvider.GetString(MODULE, "Database"), user.Login, password) != 0)
            {
                var reason = string.Join(" ", factory.Komunikaty.Select(k => k.tresc));
                factory.Dispose();
                throw new HmfLoginException(user.Login, reason);
            }

            // The child container serves this factory to the action and is disposed with the
            // instance.
            var container = unityContainer.CreateChildContainer();
            container.RegisterInstance(factory);
            var instance = new HmfInstance(Interlocked.Increment(ref seed), factory, container, user.Login);
            logService?.Info($"Uruchomiono instancję {instance.Seed} programu Handel dla użytkownika {user.Login}.");
            return instance;
        }

        /// <summary>
        /// Instancje jednego użytkownika: wolne, zajęte i semafor ograniczający ich liczbę; liczba instancji
        /// zamkniętych przez nadzór, których następczyń jeszcze nie uruchomiono.
        /// </summary>
        private class UserInstances
        {
            /// <summary>
            /// Starts with InstancesNumber free slots; each running action and each ping
            /// reservation holds one.
            /// </summary>
            private readonly SemaphoreSlim semaphore;
            /// <summary>
            /// LIFO, so the most recently released instance is reused first.
            /// </summary>
            private readonly Stack<HmfInstance> free = new Stack<HmfInstance>();
            /// <summary>
            /// Every live instance, free or busy; it is also the lock for free, missing, retryAt
            /// and ActionStarted changes.
            /// </summary>
            private readonly List<HmfInstance> all = new List<HmfInstance>();
            /// <summary>
            /// Instances removed by supervision and not yet replaced.
            /// </summary>
            private int missing;
            /// <summary>
            /// Earliest time StartMissing may retry; the default MinValue allows an immediate
            /// start.
            /// </summary>
            private DateTime retryAt;

            public UserInstances(UserInformation user)
            {
                User = user;
                // Zero or negative InstancesNumber still gives one slot.
                var instancesNumber = Math.Max(1, user.InstancesNumber);
                semaphore = new SemaphoreSlim(instancesNumber, instancesNumber);
            }

            public UserInformation User { get; }

            public HmfInstance Acquire(CancellationToken cancellationToken, Func<HmfInstance> create)
            {
                // Outside the try, so a cancelled wait releases nothing it never took.
                semaphore.Wait(cancellationToken);
                try
                {
                    HmfInstance instance;
                    lock (all)
                    {
                        instance = free.Count > 0 ? free.Pop() : null;
                        if (instance != null)
                        {
                            // Marked busy under the lock, so TryReserve and Remove see the change.
                            instance.ActionStarted = DateTime.Now;
                        }
                    }
                    if (instance == null)
                    {
                        // Login runs outside the lock; the slot held above still bounds the count.
                        instance = create();
                        lock (all)
                        {
                            all.Add(instance);
                            instance.ActionStarted = DateTime.Now;
                            // A lazily created instance also counts as a successor, clamped at 0
                            // (1 becomes 0, 0 stays 0).
                            missing = Math.Max(0, missing - 1);
                        }
                    }
                    return instance;
                }
                catch
                {
                    // Any failure after the wait, such as a failed login, returns the slot.
                    semaphore.Release();
                    throw;
                }
            }

            public bool TryReserve(HmfInstance instance)
            {
                // Non-blocking; a pinged instance holds a slot like an action does.
                if (!semaphore.Wait(0))
                {
                    return false;
                }
                lock (all)
                {
                    // Only a free, idle instance is reserved; otherwise the slot goes back.
                    if (instance.ActionStarted == null && free.Contains(instance))
                    {
                        TakeOutOfFree(instance);
                        return true;
                    }
                }
                semaphore.Release();
                return false;
            }

            /// <summary>Usuwa instancję ze stosu wolnych, zachowując kolejność pozostałych (wywołanie pod blokadą all).</summary>
            private void TakeOutOfFree(HmfInstance instance)
            {
                // Stack enumeration runs top to bottom; reversing and pushing restores order, e.g.
                // top-to-bottom C,B,A without B gives [A,C], pushed back as top C then A.
                var others = free.Where(x => x != instance).Reverse().ToList();
                free.Clear();
                others.ForEach(free.Push);
            }

            public void Unreserve(HmfInstance instance)
            {
                lock (all)
                {
                    // An instance cleared by CloseAll is not put back.
                    if (all.Contains(instance))
                    {
                        free.Push(instance);
                    }
                }
                semaphore.Release();
            }

            public void Release(HmfInstance instance)
            {
                lock (all)
                {
                    // Releasing again would exceed the semaphore's maximum and throw
                    // SemaphoreFullException.
                    if (instance.ActionStarted == null)
                    {
                        // Instancję zamknął nadzór i już oddał jej miejsce w semaforze.
                        return;
                    }
                    instance.ActionStarted = null;
                    // Absent after CloseAll, so only the slot is returned.
                    if (all.Contains(instance))
                    {
                        free.Push(instance);
                    }
                }
                semaphore.Release();
            }

            /// <summary>
            /// Usuwa instancję z puli, jeśli wciąż jest w stanie, w którym ją oceniono (akcja z początkiem started
            /// albo wolna). Miejsce w semaforze zajęte przez akcję, która się nie kończy, wraca do użytkownika.
            /// </summary>
            public bool Remove(HmfInstance instance, DateTime? started)
            {
                lock (all)
                {
                    // Refuses when the state differs from the snapshot, e.g. evaluated busy since
                    // T but now idle or started again at T2.
                    if (instance.ActionStarted != started || !all.Remove(instance))
                    {
                        return false;
                    }
                    if (started.HasValue)
                    {
                        // Clearing the mark makes the hung action's later Release return early
                        // instead of releasing twice.
                        instance.ActionStarted = null;
                        semaphore.Release();
                    }
                    else
                    {
                        // A free instance holds no slot, so it only leaves the stack.
                        TakeOutOfFree(instance);
                    }
                    missing++;
                    return true;
                }
            }

            /// <summary>
            /// Uruchamia następczynie instancji zamkniętych przez nadzór; po nieudanej próbie kolejna po retryAfter.
            /// </summary>
            public void StartMissing(TimeSpan retryAfter, Func<HmfInstance> create)
            {
                while (true)
                {
                    lock (all)
                    {
                        // Stops when nothing is missing or the retry delay has not passed.
                        if (missing == 0 || DateTime.Now < retryAt)
                        {
                            return;
                        }
                        // Counted down before the slow login, under the lock.
                        missing--;
                    }

                    HmfInstance instance;
                    try
                    {
                        instance = create();
                    }
                    catch
                    {
                        lock (all)
                        {
                            // Restores the count and delays retries, e.g. with retryAfter 30 s no
                            // new attempt runs until 30 s after this failure.
                            missing++;
                            retryAt = DateTime.Now + retryAfter;
                        }
                        throw;
                    }

                    lock (all)
                    {
                        // The semaphore is untouched: Remove already returned a busy instance's
                        // slot, and a free one never held one.
                        all.Add(instance);
                        free.Push(instance);
                    }
                }
            }

            public List<HmfInstance> Instances()
            {
                lock (all)
                {
                    // A copy, so callers iterate without the lock.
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
                    // Disposal (logout) runs outside the lock.
                    instance.Dispose();
                }
            }
        }
    }
}
