/*
 * Extends the module contract with a check that reports whether the module may be loaded.
 */
namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface IConditionalApiModule : IApiModule
    {
        ConditionalLoadResult CanLoad();
    }
}
