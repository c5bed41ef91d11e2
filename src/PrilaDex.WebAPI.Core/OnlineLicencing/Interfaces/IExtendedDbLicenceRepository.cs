/*
 * Combines the database and general licence repository contracts and adds a way to fetch the
 * licence asynchronously as a string.
 */
using System.Threading.Tasks;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces
{
    public interface IExtendedDbLicenceRepository : IDatabaseLicenceRepository, ILicenceRepository
    {
        Task<string> GetLicenceAsync();
    }
}
