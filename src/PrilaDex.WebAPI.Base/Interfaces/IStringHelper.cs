using System;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    /// <summary>
    /// Obsolete without a message, so callers get a warning naming no replacement.
    /// </summary>
    [Obsolete]
    public interface IStringHelper
    {
        /// <summary>
        ///     Zwraca null jako empty
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        [Obsolete]
        string SafeNull(string txt);
    }
}
