using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    /// <summary>
    /// Wyjątek informujący, że baza danych nie była zainicjalizowana.
    /// </summary>
    public class ConnectionNotInitializedException : Exception
    {
    }
}
