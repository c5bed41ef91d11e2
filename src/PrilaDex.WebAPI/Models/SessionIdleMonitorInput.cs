/*
 * Holds what SessionIdleManager needs for one session's idle timer: its id, the timeout, the
 * end-of-session callback, and the source that cancels the timer.
 */
using System;
using System.Threading;

namespace PrilaDex.WebAPI.Models
{
    public class SessionIdleMonitorInput
    {
        public Guid SessionId { get; set; }
        public TimeSpan IdleTime { get; set; }
        public Action KillSessionAction { get; set; }
        public CancellationTokenSource Cancellation { get; set; }
    }
}
