/*
 * Exposes one read-write IsDebug flag on implementing objects.
 */
namespace PrilaDex.WebAPI.Interfaces
{
    public interface IDebuggableManager
    {
        bool IsDebug { get; set; }
    }
}
