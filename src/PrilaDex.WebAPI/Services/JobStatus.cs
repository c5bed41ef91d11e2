/*
 * An immutable snapshot of one task's state, built by the scheduler's Status from JobTask
 * properties. NextExecute is DateTime.MinValue once the task has ended.
 */
namespace PrilaDex.WebAPI.Services
{
    using System;

    public class JobStatus
    {
        public JobStatus(DateTime nextExecute, bool isRunning, bool isStopped)
        {
            NextExecute = nextExecute;
            IsRunning = isRunning;
            IsStopped = isStopped;
        }
        
        public DateTime NextExecute { get; }
        public bool IsRunning { get; }
        public bool IsStopped { get; }
    }
}
