/*
 * Runs the NBP currency-rate update as a scheduled job, posts a success or failure message, and
 * then adjusts its own schedule. Execute records the outcome in _taskResult and counts runs.
 * RefreshJobSpecificationSettings uses that outcome to choose between a 10-minute retry and the
 * next daily run at the configured time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Interfaces;

namespace PrilaDex.WebAPI.Core.Services
{
    public class UpdateCurrencyExchangeJob : IJob, IDynamicJobSpecification
    {
        private readonly ICurrencyExchangeUpdateService _currencyExchangeUpdateService;
        private readonly IMessageBus _messageBus;
        private readonly ISettingsProvider _settingsProvider;
        private const string isUpdateCurrencyRatesEnabledSetting = "IsUpdateCurrencyRatesEnabled";
        private const string updateCurrencyRatesTimeSetting = "UpdateCurrencyRatesTime";
        /// <summary>
        /// Static, so the count is shared by every instance, while _taskResult belongs to each
        /// instance.
        /// </summary>
        private static int _executeCount;
        private bool _taskResult = true;

        public UpdateCurrencyExchangeJob(ICurrencyExchangeUpdateService currencyExchangeUpdateService, IMessageBus messageBus,
            ISettingsProvider settingsProvider)
        {
            _currencyExchangeUpdateService = currencyExchangeUpdateService;
            _messageBus = messageBus;
            _settingsProvider = settingsProvider;
        }

        public async Task Execute(CancellationToken token)
        {
            var result = await _currencyExchangeUpdateService.UpdateCurrencyExchangeFromNbpAsync(token, true);

            if (result)
            {
                _messageBus.SendMessage("Aktualizacja kursów walut NBP zakończyła się powodzeniem.");
            }
            else
            {
                _messageBus.SendMessage("Aktualizacja kursów walut NBP nie powiodła się.");
            }

            _taskResult = result;
            _executeCount++;
        }

        public void RefreshJobSpecificationSettings(JobSpecification jobSpecification)
        {
            // Counting from a reset to 0, failed runs 1 to 5 each retry after 10 minutes. The
            // sixth consecutive failure, or any success, falls to the daily schedule. Cancel is
            // left unchanged on this branch.
            if (!_taskResult && _executeCount < 6)
            {
                jobSpecification.ExecuteRepeatInterval = TimeSpan.FromMinutes(10);
            }
            else
            {
                _executeCount = 0;
                var isUpdateEnabled = _settingsProvider.GetBool(isUpdateCurrencyRatesEnabledSetting, false);
                var executeTimeString = _settingsProvider.GetString(updateCurrencyRatesTimeSetting);
                if (TimeSpan.TryParse(executeTimeString, out var executeTime))
                {
                    var nextExecute = DateTime.Today.Add(executeTime);
                    // Example: a time of 02:00 read at 14:30 is already past today, so the next
                    // run is tomorrow at 02:00 and the interval is 11h30m. An unparsable time
                    // leaves the interval unchanged.
                    jobSpecification.ExecuteRepeatInterval = (nextExecute > DateTime.Now ? nextExecute : nextExecute.AddDays(1)) - DateTime.Now;
                }

                // A missing enable setting defaults to false, which cancels the job.
                jobSpecification.Cancel = !isUpdateEnabled;
            }
            
        }

    }
}
