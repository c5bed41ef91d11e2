using System;
using System.Collections.Concurrent;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;

namespace PrilaDex.WebAPI.ObjectBuffer.Services
{
    /// <summary>
    /// Bufor słowników w pamięci z czasem ważności z ustawienia DictionaryBufferRefreshRateMinutes (domyślnie 5 minut).
    /// </summary>
    public class DictionaryBufferService : IDictionaryBufferService
    {
        private readonly ConcurrentDictionary<string, Tuple<DateTime, object>> buffer = new ConcurrentDictionary<string, Tuple<DateTime, object>>();
        private readonly TimeSpan refreshRate;

        public DictionaryBufferService(ISettingsProvider settingsProvider)
        {
            refreshRate = TimeSpan.FromMinutes(settingsProvider.GetInt("DictionaryBufferRefreshRateMinutes", 5));
        }

        public T Get<T>(string key, Func<T> load)
        {
            if (buffer.TryGetValue(key, out var entry) && entry.Item1 > DateTime.Now && entry.Item2 is T value)
            {
                return value;
            }

            value = load();
            buffer[key] = Tuple.Create(DateTime.Now.Add(refreshRate), (object)value);
            return value;
        }

        public void Invalidate(string key)
        {
            buffer.TryRemove(key, out _);
        }

        public void Clear()
        {
            buffer.Clear();
        }
    }
}
