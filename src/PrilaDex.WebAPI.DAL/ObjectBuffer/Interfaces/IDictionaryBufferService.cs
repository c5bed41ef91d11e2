namespace PrilaDex.WebAPI.ObjectBuffer.Interfaces
{
    /// <summary>
    /// Bufor słowników (serwer tylko rejestruje typ, nic go nie wywołuje).
    /// </summary>
    public interface IDictionaryBufferService
    {
    }
}
