// Stand-in for PrilaDex.Users (maker's user library, not served): logging-on event arguments.
using System.ComponentModel;

namespace PrilaDex.Users.Interfaces
{
    public class LoggingCancelEventArgs : CancelEventArgs
    {
        public string Login { get; set; }
    }
}
