/*
 * Extends the lock service with lock-status queries by resource id, in blocking and Task-returning
 * forms, and with an event raised with ConnectionRestoredEventArgs.
 */
using System;
using System.Threading.Tasks;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces
{
    public interface ILockFunctionalityService : ILockService
    {
        event EventHandler<ConnectionRestoredEventArgs> ConnectionRestored;
        LockStatus GetLockStatus(string resourceId);
        Task<LockStatus> GetLockStatusAsync(string resourceId);
    }
}
