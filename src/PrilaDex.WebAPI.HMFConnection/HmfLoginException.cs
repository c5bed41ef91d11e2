using System;

namespace PrilaDex.WebAPI.HMFConnection
{
    /// <summary>
    /// Nie udało się zalogować użytkownika aplikacji do programu Handel.
    /// </summary>
    public class HmfLoginException : Exception
    {
        public HmfLoginException(string login, string reason)
            : base($"Nie udało się zalogować użytkownika '{login}' do programu Handel. {reason}")
        {
        }
    }
}
