/*
 * Returns a Ping view model.
 */
using PrilaDex.WebAPI.Interface.ViewModels;

namespace PrilaDex.WebAPI.Interfaces
{
    public interface IPingService
    {
        Ping Get();
    }
}
