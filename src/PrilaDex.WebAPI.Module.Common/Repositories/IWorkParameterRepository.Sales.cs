/*
 * Adds to the work parameter contract a lookup of how a currency rate is suggested.
 */
namespace PrilaDex.WebAPI.Module.Common.Repositories
{
    public partial interface IWorkParameterRepository
    {
        enumWayOfSuggestingCurrencyWorkParameter RetrieveCurrencyWork(enumWayOfSuggestingCurrencyWorkParameter defaultValue);
    }
}
