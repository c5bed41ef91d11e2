using System;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    /// <summary>
    /// Specyfikacja definjąca zachowanie zadania
    /// </summary>
    public sealed class JobSpecification
    {
        /// <summary>
        /// Czas startu synchronizacji (nullable)
        /// </summary>
        public TimeSpan? ExecuteStartTimeOfDay { get; set; }

        /// <summary>
        /// Powtarzany interwał (nullable)
        /// </summary>
        public TimeSpan? ExecuteRepeatInterval { get; set; }

        /// <summary>
        /// Ponawianie procesu otwierania sesji, kiedy wystąpił timeout lub błąd
        /// </summary>
        public bool RetryOnOpenNewSessionFailed { get; set; }

        /// <summary>
        /// Defaults to false, like every flag here; the two time values default to null.
        /// </summary>
        public bool RunWorkingDaysOnly { get; set; }

        /// <summary>
        /// Uruchomienie zadania w tle
        /// </summary>
        public bool IsAsync { get; set; }


        /// <summary>
        /// Informacja czy proces powinien być przerwany dla metody: <see cref="Sage.WebAPI.Core.Managers.JobManager.AddJob<TJob>(WebAPI.Core.Interfaces.JobSpecification)"/>
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Informacja, czy poprostu uruchomić zadanie w momencie dodania do harmonogramu.
        /// </summary>
        public bool RunImmediatelyAfterAdding { get; set; }
    }
}
