/*
 * Holds a resource's current lock count together with its maximum allowed locks.
 */
namespace PrilaDex.WebAPI.Core.OnlineLicencing.Models
{
    public class LockStatus
    {
        public string ResourceId { get; set; }

        public int MaxLockNumber { get; set; }
        public int LocksCount { get; set; }
    }
}
