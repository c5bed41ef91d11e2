/*
 * Answers whether a module, given by its code, is licensed.
 */
namespace PrilaDex.WebAPI.Base.Interfaces
{
    public interface IModuleLicenseVerificationService
    {
        bool IsModuleLicensed(string moduleCode);
    }
}
