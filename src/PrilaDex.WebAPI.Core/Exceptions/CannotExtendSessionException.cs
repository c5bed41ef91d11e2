using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    /// <summary>
    /// Carries a fixed message only, so the underlying cause cannot be attached.
    /// </summary>
    public class CannotExtendSessionException : Exception
    {
        /// <summary>
        /// Wyjątek informujący, że nie udało się rozszerzyć czasu życia sesji.
        /// </summary>
        public CannotExtendSessionException() : base("Próba przedłużenia sesji nie powiodła się")
        {
        }
    }
}
