/*
 * Contract for reading work parameter settings of the Handel program as enum values, where each
 * lookup takes a default value.
 */
using PrilaDex.WebAPI.Module.Common.Repositories.Interfaces;

namespace PrilaDex.WebAPI.Module.Common.Repositories
{
    /// <summary>
    /// Parametry pracy programu Handel.
    /// </summary>
    public partial interface IWorkParameterRepository
    {
        enumDiscountWorkParameter RetrieveDiscountWork(enumDiscountWorkParameter defaultValue);
    }
}
