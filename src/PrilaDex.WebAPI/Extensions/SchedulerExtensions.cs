/*
 * Starts background job processing at application start-up from the Unity container.
 * ConfigureJobScheduler resolves the synchronous and asynchronous schedulers and the message bus.
 * It first lets AddUpdateCurrencyRatesSchedulerJob register the daily currency-rate update, then
 * starts the synchronous scheduler, posts a start notice to the bus, and starts the asynchronous
 * scheduler on a thread-pool task. It relies on these registrations being in the container.
 */
using System;
using Unity;
using Unity.Resolution;
using Microsoft.Extensions.Configuration;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.Models;
using PrilaDex.WebAPI.Services;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.WebAPI.Extensions
{
    public static class SchedulerExtensions
    {
        public static void ConfigureJobScheduler(this IUnityContainer container)
        {
            var jobSchedulerExt = container.Resolve<IJobSchedulerExt>();
            var jobSchedulerAsync = container.Resolve<IJobSchedulerAsync>();
            var messageBus = container.Resolve<IMessageBus>();

            // Runs before Start so the currency job is already in the scheduler when it begins.
            AddUpdateCurrencyRatesSchedulerJob(container);

            if (jobSchedulerExt != null)
            {
                jobSchedulerExt.Start();
            }

            messageBus.SendMessage("Rozpoczęto uruchamianie planisty zadań w tle");

            if (jobSchedulerAsync != null)
            {
                // Not awaited: the method returns while StartAsync is still running in the
                // background.
                System.Threading.Tasks.Task.Run(async () =>
                {
                    await jobSchedulerAsync.StartAsync().ConfigureAwait(false);
                });
            }
        }

        private static void AddUpdateCurrencyRatesSchedulerJob(IUnityContainer container)
        {
            var iSchedulerExt = container.Resolve<IJobSchedulerExt>();
            var job = container.Resolve<IJob>(nameof(UpdateCurrencyExchangeJob));
            var settingsProvider = container.Resolve<ISettingsProvider>();

            // The job is added only when this flag is true, UpdateCurrencyRatesTime exists and
            // parses as a TimeSpan, and the named job resolved. Otherwise nothing is scheduled and
            // no message is sent.
            var isJobActive = settingsProvider.GetBool("IsUpdateCurrencyRatesEnabled", false);
            var jobTimeString = string.Empty;

            if (settingsProvider.TryGetString("UpdateCurrencyRatesTime", out jobTimeString))
            {
                if (TimeSpan.TryParse(jobTimeString, out var updateCurrencyRatesTime) && job != null && isJobActive)
                {

                    iSchedulerExt.Add<UpdateCurrencyExchangeJob>(
                    j =>
                    {
                        // Example: "06:30" parses to 06:30, so the job runs at 06:30 and then
                        // every 24 hours, on working days only.
                        j.ExecuteStartTimeOfDay = updateCurrencyRatesTime;
                        j.ExecuteRepeatInterval = TimeSpan.FromHours(24);
                        j.RetryOnOpenNewSessionFailed = true;
                        j.RunWorkingDaysOnly = true;
                        j.IsAsync = true;
                    });
                    container.Resolve<IMessageBus>().SendMessage("Dodano do planisty aktualizację kursów walut. Planowane uruchomienie: " + updateCurrencyRatesTime.ToString(@"hh\:mm") + ". Aktualny czas: " + DateTime.Now.ToString(@"HH:mm"));
                }
            }
        }
    }
}
