/*
 * Registers job type T together with a callback that receives the JobSpecification for that job.
 */
using System;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface IJobScheduler
    {
        void Add<T>(Action<JobSpecification> action) where T : IJob;
    }
}
