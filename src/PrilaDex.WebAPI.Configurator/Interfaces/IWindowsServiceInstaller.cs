using System;
using System.ServiceProcess;

namespace PrilaDex.WebAPI.Configurator.Interfaces
{
    /// <summary>
    /// Instalacja i sterowanie usługą Windows WebAPI
    /// </summary>
    public interface IWindowsServiceInstaller
    {
        bool IsServiceInstalled(string serviceName);

        void InstallService(string serviceName, string fileLocation);

        void UninstallService(string serviceName, string fileLocation);

        /// <summary>
        /// The status is nullable, so callers must handle a null result.
        /// </summary>
        ServiceControllerStatus? GetServiceStatus(string name);

        /// <summary>
        /// Run and stop take a timeout and return a nullable status.
        /// </summary>
        ServiceControllerStatus? RunService(string name, TimeSpan timeout);

        ServiceControllerStatus? StopService(string name, TimeSpan timeout);
    }
}
