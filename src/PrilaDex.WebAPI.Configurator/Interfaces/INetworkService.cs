using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.WebAPI.Configurator.Interfaces
{
    /// <summary>
    /// Adresy sieciowe maszyny i certyfikaty dla endpointów https
    /// </summary>
    public interface INetworkService
    {
        /// <summary>
        /// Follows the Try pattern; when it returns false, callers should not use the out list.
        /// </summary>
        bool TryGetIPv4Addresses(out List<string> addresses);

        X509Certificate2 SelectCertificate(StoreName store, StoreLocation location, string windowTitle, string windowMsg);

        /// <summary>
        /// Endpoint and port are strings, and UninstallCertificate must be given the same pair.
        /// </summary>
        void InstallCertificate(X509Certificate2 certificate, StoreName store, string endpoint, string port);

        void UninstallCertificate(string endpoint, string port);
    }
}
