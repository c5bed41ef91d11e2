/*
 * Reads work parameter 1046 through the class's shared retrieve helper, so a missing row, a null
 * value or a number outside the enum returns the given default.
 */
namespace PrilaDex.WebAPI.Module.Common.Repositories
{
    public partial class WorkParameterRepository
    {
        /// <summary>Numer parametru pracy: sposób podpowiadania kursu waluty.</summary>
        public const int CurrencyWorkParameter = 1046;

        public enumWayOfSuggestingCurrencyWorkParameter RetrieveCurrencyWork(enumWayOfSuggestingCurrencyWorkParameter defaultValue)
        {
            return retrieve(CurrencyWorkParameter, defaultValue);
        }
    }
}
