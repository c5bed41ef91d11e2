using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Synchronizacja przyrostowa nie jest uruchomiona.
    /// </summary>
    public partial class IncrementalSyncNotRunningException : Exception
    {
        public IncrementalSyncNotRunningException() : base("Synchronizacja przyrostowa nie została uruchomiona.") { }
    }
}
