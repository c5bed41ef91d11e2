/*
 * Runs the program's job scheduler on the fixture's container without any web request. It checks
 * that a job set to run on adding fires, that adding the same job type again throws, and that no
 * run follows Stop.
 */
using System;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Services;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Tests
{
    [Collection("server")]
    public class JobSchedulerTests
    {
        private readonly ServerFixture _server;

        public JobSchedulerTests(ServerFixture server) => _server = server;

        [Fact]
        public void A_due_job_runs_outside_AspNet_and_a_second_registration_is_refused()
        {
            // The scheduler the program registers (IJobSchedulerExt -> JobScheduler), outside ASP.NET (self-host/service).
            var scheduler = new JobScheduler(_server.Container, _server.Container.Resolve<ILogService>(), _server.Container.Resolve<ISessionManager>());
            // The 24-hour interval keeps a repeat run out of the test's time window, so one
            // semaphore release means exactly one run.
            scheduler.Add<CountingJob>(j =>
            {
                j.RunImmediatelyAfterAdding = true;
                j.ExecuteRepeatInterval = TimeSpan.FromHours(24);
            });
            scheduler.Start();

            Assert.True(CountingJob.Executed.Wait(TimeSpan.FromSeconds(5)));
            Assert.Throws<Core.Exceptions.JobAlreadyRegisteredException>(() => scheduler.Add<CountingJob>(j => { }));
            scheduler.Stop();
            // A release within 300 ms after Stop would mean the job ran again.
            Assert.False(CountingJob.Executed.Wait(300));
        }
    }
}
