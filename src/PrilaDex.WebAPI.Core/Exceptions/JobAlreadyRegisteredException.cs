using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    /// <summary>
    /// The constructor reads type.FullName, so passing a null type throws NullReferenceException
    /// instead of this exception.
    /// </summary>
    public class JobAlreadyRegisteredException : Exception
    {
        /// <summary>
        /// Wyjątek informujący, że zadanie na danym typie zostało już dodane do harmonogramu.
        /// </summary>
        /// <param name="type">Zdublowany typ.</param>
        public JobAlreadyRegisteredException(Type type)
            : base($"Zadanie o typie [{type.FullName}] zostało już dodane do planisty.")
        {
        }
    }
}
