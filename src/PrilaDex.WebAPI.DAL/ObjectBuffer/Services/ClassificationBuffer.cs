/*
 * Caches the provider's classification list and reloads it lazily when a read finds it missing or
 * expired. Reads and Refresh share one lock, so only one reload runs at a time. All callers
 * receive the same list instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Objects;

namespace PrilaDex.WebAPI.ObjectBuffer.Services
{
    /// <summary>
    /// Bufor klasyfikacji wypełniany z <see cref="IClassificationProvider"/> i odświeżany co
    /// ClassificationBufferRefreshRateMinutes minut (domyślnie 5).
    /// </summary>
    public class ClassificationBuffer : IClassificationBuffer
    {
        private readonly IClassificationProvider classificationProvider;
        private readonly TimeSpan refreshRate;
        private readonly object sync = new object();
        private List<BufferedClassification> classifications;
        private DateTime expiresAt;

        public ClassificationBuffer(IClassificationProvider classificationProvider, ISettingsProvider settingsProvider)
        {
            this.classificationProvider = classificationProvider;
            // The refresh period is read once, here. With the default of 5, a list loaded at 10:00
            // expires at 10:05.
            refreshRate = TimeSpan.FromMinutes(settingsProvider.GetInt("ClassificationBufferRefreshRateMinutes", 5));
        }

        public List<BufferedClassification> GetClassifications()
        {
            lock (sync)
            {
                // Because the test is >=, a read at exactly expiresAt already reloads. A null
                // list, as at start or after Refresh, reloads whatever the time.
                if (classifications == null || DateTime.Now >= expiresAt)
                {
                    // A null from the provider becomes an empty list, so no caller gets null, and
                    // the empty result is kept for a full period.
                    classifications = classificationProvider.GetClassifications() ?? new List<BufferedClassification>();
                    expiresAt = DateTime.Now.Add(refreshRate);
                }
                return classifications;
            }
        }

        public BufferedClassification GetClassification(string code)
        {
            return GetClassifications().FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));
        }

        public void Refresh()
        {
            lock (sync)
            {
                classifications = null;
            }
        }
    }
}
