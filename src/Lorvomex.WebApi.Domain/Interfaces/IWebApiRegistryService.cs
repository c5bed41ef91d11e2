/*
 * Reads installation directories and the location of the previous configuration file for the web
 * API.
 */
namespace Lorvomex.WebApi.Domain.Interfaces
{
    public interface IWebApiRegistryService
    {
        bool IsPreviousConfigurationFileExists();
        string GetPreviousConfigurationFilePath();
        string GetCurrentInstallationDir();
    }
}
