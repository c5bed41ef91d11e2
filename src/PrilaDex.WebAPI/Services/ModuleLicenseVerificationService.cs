/*
 * Answers whether a module code is licensed by delegating straight to ILicenceService, exposing it
 * to callers as IModuleLicenseVerificationService.
 */
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Base.Interfaces;

namespace PrilaDex.WebAPI.Services
{
    class ModuleLicenseVerificationService : IModuleLicenseVerificationService
    {
        private ILicenceService _licenceService;

        public ModuleLicenseVerificationService(ILicenceService licenceService)
        {
            _licenceService = licenceService;
        }

        public bool IsModuleLicensed(string moduleCode)
        {
            return _licenceService.IsModuleLicenced(moduleCode);
        }
    }
}
