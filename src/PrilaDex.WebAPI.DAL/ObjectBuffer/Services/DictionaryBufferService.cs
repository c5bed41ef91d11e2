using PrilaDex.WebAPI.ObjectBuffer.Interfaces;

namespace PrilaDex.WebAPI.ObjectBuffer.Services
{
    /// <summary>
    /// Bufor słowników (serwer tylko rejestruje typ, nic go nie wywołuje).
    /// </summary>
    public class DictionaryBufferService : IDictionaryBufferService
    {
    }
}
