/*
 * Runs one job type on its schedule. It computes the first run time, waits, resolves and executes
 * the job, then computes the next time from the repeat interval. The loop repeats until
 * cancellation or until no repeat is set. Jobs that implement IDynamicJobSpecification may change
 * the specification after each run, including asking to stop. The public properties report whether
 * the job is running, when it runs next and whether the loop has ended. All times use local time
 * together with the working-day helper.
 */
namespace PrilaDex.WebAPI.Services
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using PrilaDex.WebAPI.Base.Helpers;
    using PrilaDex.WebAPI.Base.Interfaces;
    using PrilaDex.WebAPI.Core.Exceptions;
    using PrilaDex.WebAPI.Core.Interfaces;
    using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
    using Unity;

    public class JobTask
    {
        private readonly Type jobType;
        private readonly JobSpecification specification;
        private readonly IUnityContainer unityContainer;
        private readonly ILogService logService;

        public JobTask(Type jobType, JobSpecification specification, IUnityContainer unityContainer, ILogService logService, ISessionManager sessionManager)
        {
            this.jobType = jobType;
            this.specification = specification;
            this.unityContainer = unityContainer;
            this.logService = logService;
        }

        public DateTime NextExecute { get; private set; }
        public bool IsRunning { get; private set; }
        public bool IsStopped { get; private set; }

        /// <summary>
        /// Exceptions end the loop and are logged rather than rethrown. On every exit, the final
        /// block sets NextExecute to MinValue and marks the task stopped.
        /// </summary>
        public async Task ExecuteAsync(CancellationToken token)
        {
            try
            {
                CalculateFirstExecute();
                await WaitForExecuteTime(token);

                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        IsRunning = true;
                        // The job is resolved anew for each run from this task's child container.
                        var job = (IJob)unityContainer.Resolve(jobType);
                        await job.Execute(token);

                        /*
                         * Jeżeli zadanie udostępnia dynamiczną specyfikację,
                         * to po jego wykonaniu pobierane są aktualnie obowiązujące parametry harmonogramu
                         * Na tej zasadzie każde realizowane zadanie musi być uruchomione do zakończenia zanim ewentualnie nowe ustawienia nie zostaną wprowadzone
                         */
                        if (job is IDynamicJobSpecification dynamicJob)
                        {
                            // The scheduler registry holds the same specification object, so
                            // changes made here are visible there as well.
                            dynamicJob.RefreshJobSpecificationSettings(specification);
                            //Dopiero w tym miejscu rozwiązywana jest informacja o zakończeniu zadania
                            if (!token.IsCancellationRequested && specification.Cancel)
                            {
                                // This replaces only the local token, not the scheduler's source.
                                // If the next delay is positive, Task.Delay throws at once and the
                                // outer handler logs a cancellation; otherwise the while condition
                                // ends the loop.
                                token = new CancellationToken(true); //Wprowadzenie aktywnego tokena anuluje zadanie
                            }
                        }
                    }
                    catch (JobOpenSessionRetryCountExceededException)
                    {
                        // This exception and the licence-limit one below skip only the current
                        // run, and the loop moves on to the next scheduled time.
                        logService.Warn($"Wykonywanie zadania [{jobType.FullName}] zostało przerwane z powodu przekroczenia ilości prób otworzenia nowej sesji użytkownika. Wykonanie zadania zostanie pominięte.");
                    }
                    catch (LicenceModuleLimitException)
                    {
                        logService.Warn($"Wykonywanie zadania [{jobType.FullName}] zostało przerwane z powodu przekroczenia limitu zalogowanych użytkowników. Wykonanie zadania zostanie pominięte.");
                    }
                    catch (OperationCanceledException e)
                    {
                        logService.Warn($"Wykonywanie zadania [{jobType.FullName}] zostało przerwane z powodu zgłoszenia przerwania operacji. Zadanie zostało usunięte z planera zadań.", e);
                        return;
                    }
                    catch (Exception e)
                    {
                        // An error raised while cancellation is pending is not logged, but the
                        // task still ends.
                        if (!token.IsCancellationRequested)
                        {
                            logService.Error($"Wystąpił błąd podczas wykonywania zadania [{jobType.FullName}]. Zadanie zostało usunięte z planera zadań.", e);
                        }

                        return;
                    }
                    finally
                    {
                        IsRunning = false;
                    }

                    CalculateNextExecute();

                    // MinValue means no repeat interval is set, so a job without one ends after
                    // its first run.
                    if (NextExecute == DateTime.MinValue)
                    {
                        return;
                    }

                    await WaitForExecuteTime(token);
                }
            }
            catch (OperationCanceledException e)
            {
                logService.Warn($"Planowanie zadania [{jobType.FullName}] zostało przerwane z powodu zgłoszenia przerwania operacji. Zadanie zostało usunięte z planera zadań.", e);
            }
            catch (Exception e)
            {
                logService.Error($"Wystąpił błąd planowania zadania [{jobType.FullName}]. Zadanie zostało usunięte z planera zadań.", e);
            }
            finally
            {
                NextExecute = DateTime.MinValue;
                IsStopped = true;
            }
        }

        /// <summary>
        /// Worked example: with a start time of 06:00 and the current time 07:30, today's 06:00 has
        /// passed. The first run is therefore tomorrow at 06:00, or the day given by the helper if
        /// tomorrow is not a working day.
        /// </summary>
        private void CalculateFirstExecute()
        {
            if (specification.RunImmediatelyAfterAdding)
            {
                NextExecute = DateTime.Now;
                return;
            }

            if (specification.ExecuteStartTimeOfDay == null)
            {
                if (specification.RunWorkingDaysOnly)
                {
                    // Without a start time the job runs now, or on the helper's next working day
                    // if today is not a working day.
                    NextExecute = DateTimeHelper.IsWorkingDay(DateTime.Now)
                        ? DateTime.Now
                        : DateTimeHelper.GetNextWorkDay(DateTime.Now);
                }
                else
                {
                    NextExecute = DateTime.Now;
                }
            }
            else
            {
                var date = (DateTime.Now.Date).Add(specification.ExecuteStartTimeOfDay.Value);
                if (DateTime.Now <= date)
                {
                    if (specification.RunWorkingDaysOnly)
                    {
                        // When the helper gives a different date, the start time of day is added
                        // back onto it.
                        NextExecute = DateTimeHelper.IsWorkingDay(date)
                            ? date
                            : DateTimeHelper.GetNextWorkDay(date.Date).Add(specification.ExecuteStartTimeOfDay.Value);
                    }
                    else
                    {
                        NextExecute = date;
                    }
                }
                else
                {
                    date = date.Add(TimeSpan.FromDays(1));
                    if (specification.RunWorkingDaysOnly)
                    {
                        NextExecute = DateTimeHelper.IsWorkingDay(date)
                            ? date
                            : DateTimeHelper.GetNextWorkDay(date);
                    }
                    else
                    {
                        NextExecute = date;
                    }
                }
            }
        }

        /// <summary>
        /// The next run is measured from the end of this run, not from the previous scheduled time.
        /// For example, with a 1 h interval and a run ending at 10:15, the next run is at 11:15.
        /// </summary>
        private void CalculateNextExecute()
        {
            if (specification.ExecuteRepeatInterval != null)
            {
                var date = DateTime.Now.Add(specification.ExecuteRepeatInterval.Value);
                if (specification.RunWorkingDaysOnly)
                {
                    NextExecute = DateTimeHelper.IsWorkingDay(date.Date)
                        ? date
                        : DateTimeHelper.GetNextWorkDay(date);
                }
                else
                {
                    NextExecute = date;
                }
            }
            else
            {
                NextExecute = DateTime.MinValue;
            }
        }

        private Task WaitForExecuteTime(CancellationToken token)
        {
            // A time already past gives a zero or negative delay, so the job runs at once. With a
            // positive delay, cancelling the token makes Task.Delay throw an
            // OperationCanceledException.
            var delay = NextExecute - DateTime.Now;
            if (delay > TimeSpan.Zero)
            {
                return Task.Delay(delay, token);
            }

            return Task.CompletedTask;
        }
    }
}
