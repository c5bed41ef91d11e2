/*
 * Keeps a registry of job types, each with a validated schedule, and runs each one as a JobTask on
 * a background task with its own child container. Synchronous and asynchronous jobs are handled
 * separately: Start launches the non-async jobs and StartAsync launches the async ones. A job
 * added after its group has started is launched at once. All tasks share one cancellation source,
 * so Stop or StopAsync cancels every running job, and any job launched afterwards receives an
 * already cancelled token. Status reports the state of each launched task.
 */
namespace PrilaDex.WebAPI.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Hosting;
    using PrilaDex.WebAPI.Base.Interfaces;
    using PrilaDex.WebAPI.Core.Exceptions;
    using PrilaDex.WebAPI.Core.Interfaces;
    using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
    using Unity;

    public class JobScheduler : IJobScheduler, IJobSchedulerExt, IJobSchedulerAsync
    {
        private readonly IUnityContainer unityContainer;
        private readonly ILogService logService;
        private readonly ISessionManager sessionManager;

        private bool _isStarted;
        private bool _isAsyncStarted;

        /// <summary>
        /// The registry is keyed by job type, so each type can be registered only once.
        /// </summary>
        private readonly ConcurrentDictionary<Type, JobSpecification> jobs =
            new ConcurrentDictionary<Type, JobSpecification>();

        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private readonly List<JobTask> tasks = new List<JobTask>();

        public JobScheduler(IUnityContainer unityContainer, ILogService logService, ISessionManager sessionManager)
        {
            this.unityContainer = unityContainer;
            this.logService = logService;
            this.sessionManager = sessionManager;
        }

        /// <summary>
        /// Lets the caller fill a fresh specification, then checks its ranges. A start time of day
        /// must lie in the range from zero up to, but not including, one day, so 23:59 passes and
        /// 1.00:00 throws. A repeat interval, if set, must be positive.
        /// </summary>
        public void Add<T>(Action<JobSpecification> action) where T : IJob
        {
            var specification = new JobSpecification();
            action.Invoke(specification);

            if (specification.ExecuteStartTimeOfDay.HasValue)
            {
                if (specification.ExecuteStartTimeOfDay >= TimeSpan.FromDays(1))
                {
                    throw new ArgumentOutOfRangeException(nameof(specification.ExecuteStartTimeOfDay),
                        $@"Parametr nie może mieć wartości większej lub równej {TimeSpan.FromDays(1)}.");
                }

                if (specification.ExecuteStartTimeOfDay < TimeSpan.Zero)
                {
                    throw new ArgumentOutOfRangeException(nameof(specification.ExecuteStartTimeOfDay),
                        $@"Parametr nie może mieć wartości mniejszej niż {TimeSpan.Zero}.");
                }
            }

            if (specification.ExecuteRepeatInterval.HasValue)
            {
                if (specification.ExecuteRepeatInterval <= TimeSpan.Zero)
                {
                    throw new ArgumentOutOfRangeException(nameof(specification.ExecuteRepeatInterval),
                        $@"Parametr nie może mieć wartości mniejszej lub równej {TimeSpan.Zero}.");
                }
            }

            // Registration happens only after validation, so an invalid specification never enters
            // the dictionary. A second Add for the same type throws.
            if (!jobs.TryAdd(typeof(T), specification))
            {
                throw new JobAlreadyRegisteredException(typeof(T));
            }

            // Jobs added before their group starts wait for Start or StartAsync, while jobs added
            // later are launched here straight away.
            if (_isStarted && !specification.IsAsync)
            {
                Start(typeof(T), specification, cancellationTokenSource.Token);
            }
            else if (_isAsyncStarted && specification.IsAsync)
            {
                Task.Run(() => StartAsync(typeof(T), specification, cancellationTokenSource.Token));
            }
        }

        public void Start()
        {
            var token = cancellationTokenSource.Token;
            foreach (var job in jobs.Where(x => !x.Value.IsAsync))
            {
                Start(job.Key, job.Value, token);
            }

            _isStarted = true;
        }

        private void Start(Type jobType, JobSpecification jobSpecification, CancellationToken cancellationToken)
        {
            try
            {
                // Each task gets its own child container, from which it resolves its job on every
                // run.
                var task = new JobTask(jobType, jobSpecification, unityContainer.CreateChildContainer(), logService, sessionManager);
                // The call is not awaited, so Start returns at once. Failures inside the
                // scheduling loop are logged by JobTask itself.
                Task.Run(() => task.ExecuteAsync(cancellationToken));
                tasks.Add(task);
            }
            catch (Exception e)
            {
                // Only failures while building the task are caught here, and in that case the task
                // is not added to the status list.
                logService.Error($"Wystąpił błąd podczas uruchamiania zadania [{jobType.FullName}].", e);
            }
        }

        public void Stop()
        {
            try
            {
                // Any exception thrown by Cancel, for example from a registered callback, is
                // swallowed.
                cancellationTokenSource.Cancel();
            }
            catch { }
        }

        public IReadOnlyCollection<JobStatus> Status()
        {
            // Takes a snapshot of all launched tasks. Tasks that have ended stay in the list with
            // IsStopped set to true.
            return tasks.ConvertAll(x => new JobStatus(x.NextExecute, x.IsRunning, x.IsStopped));
        }

        public Task StopAsync()
        {
            try
            {
                cancellationTokenSource.Cancel();
            }
            catch { }
            return Task.CompletedTask;
        }

        public async Task StartAsync()
        {
            var token = cancellationTokenSource.Token;
            foreach (var job in jobs.Where(x => x.Value.IsAsync))
            {
                // The private StartAsync only schedules its task and returns a completed task, so
                // awaiting it does not wait for the job to run.
                await StartAsync(job.Key, job.Value, token);
            }

            _isAsyncStarted = true;
        }

        private Task StartAsync(Type jobType, JobSpecification jobSpecification,
            CancellationToken cancellationToken)
        {
            try
            {
                var task = new JobTask(jobType, jobSpecification, unityContainer.CreateChildContainer(), logService, sessionManager);
                Task.Run(() => task.ExecuteAsync(cancellationToken));
                tasks.Add(task);
            }
            catch (Exception e)
            {
                logService.Error($"Wystąpił błąd podczas uruchamiania zadania [{jobType.FullName}].", e);
            }

            // The launched job keeps running in the background and is not represented by the
            // returned task.
            return Task.CompletedTask;
        }
    }

}
