using System;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    /// <summary>
    /// Obsolete without a message, so callers get a warning naming no replacement.
    /// </summary>
    [Obsolete]
    public interface IDateTimeHelper
    {
        /// <summary>
        ///     Zwraca bezpieczną datę (bez śmiecia) w bazie SQL
        /// </summary>
        /// <param name="date"></param>
        /// <returns>Bezpieczna data</returns>
        [Obsolete]
        DateTime SafeDateSql(DateTime date);

        /// <summary>
        ///     Zwraca bezpieczną datę (bez śmiecia) w bazie SQL. Jeżeli data jest nullem to zwaraca aktualną datę i za
        ///     pomocą tej funkcji konwertuje do daty w SQLu
        /// </summary>
        /// <param name="date"></param>
        /// <returns>Bezpieczna data</returns>
        [Obsolete]
        DateTime SafeDateSqlOrNow(DateTime? date);
    }
}
