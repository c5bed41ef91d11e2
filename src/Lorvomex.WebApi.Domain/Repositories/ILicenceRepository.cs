/*
 * Loads a licence as the caller's model type and saves licence XML text.
 */
namespace Lorvomex.WebApi.Domain.Repositories
{
    public interface ILicenceRepository<TLicnceModel>
    {
        TLicnceModel GetLicence();
        void SaveLicence(string licenceXml);
    }
}
