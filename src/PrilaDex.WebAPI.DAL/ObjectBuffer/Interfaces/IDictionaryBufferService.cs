using System;

namespace PrilaDex.WebAPI.ObjectBuffer.Interfaces
{
    /// <summary>
    /// Bufor słowników odświeżany co DictionaryBufferRefreshRateMinutes minut.
    /// </summary>
    public interface IDictionaryBufferService
    {
        /// <summary>Słownik o podanym kluczu z bufora; wczytywany funkcją <paramref name="load"/> gdy brak lub wygasł.</summary>
        T Get<T>(string key, Func<T> load);

        /// <summary>Usuwa słownik z bufora.</summary>
        void Invalidate(string key);

        /// <summary>Czyści cały bufor.</summary>
        void Clear();
    }
}
