/*
 * Handles Windows networking tasks for the configurator: listing local IPv4 addresses, letting the
 * user pick a certificate from a store through the system dialog, and adding or removing URL ACLs
 * and SSL bindings by running netsh. Command lines come from the CMD resource templates with their
 * @-placeholders replaced. Each command runs as a hidden netsh process, and the next one starts
 * only after it exits. Endpoint and port are screened first so that quotes or whitespace cannot
 * change the netsh argument string.
 */
using PrilaDex.WebAPI.Configurator.Interfaces;
using PrilaDex.WebAPI.Configurator.ResX;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.WebAPI.Configurator.Services
{
    public class NetworkService : INetworkService
    {
        public bool TryGetIPv4Addresses(out List<string> addresses)
        {
            var result = true;
            addresses = new List<string>();
            addresses.Add("localhost");
            addresses.Add("127.0.0.1");
            try
            {
                var ips = Dns.GetHostEntry(Dns.GetHostName()).AddressList.Where(x => x.AddressFamily == AddressFamily.InterNetwork);
                foreach (var ipAddress in ips)
                {
                    if (!addresses.Any(x => x.Equals(ipAddress.ToString())))
                    {
                        addresses.Add(ipAddress.ToString());
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        public X509Certificate2 SelectCertificate(StoreName store, StoreLocation location, string windowTitle, string windowMsg)
        {
            X509Certificate2 certificate = null;

            using (var x509Store = new X509Store(store, location))
            {
                try
                {
                    x509Store.Open(OpenFlags.ReadOnly);
                    // SingleSelection lets the user pick at most one certificate. Cancelling
                    // yields an empty collection, and the method then returns null.
                    var selectedCerts = X509Certificate2UI.SelectFromCollection(x509Store.Certificates, windowTitle, windowMsg, X509SelectionFlag.SingleSelection);
                    if (selectedCerts.Count > 0)
                    {
                        // The collection is read through its enumerator to take its first element.
                        var enumerator = selectedCerts.GetEnumerator();
                        enumerator.MoveNext();
                        certificate = enumerator.Current;
                    }
                }
                finally
                {
                    x509Store?.Close();
                }
            }
            return certificate;
        }

        /// <summary>
        /// Does nothing when endpoint or port fails the screening. Otherwise it runs three netsh
        /// commands in order: two URL ACL templates for the trimmed endpoint, then the SSL binding
        /// with the port, store name and certificate thumbprint.
        /// </summary>
        public void InstallCertificate(X509Certificate2 certificate, StoreName store, string endpoint, string port)
        {
            if (!isSafeArgument(endpoint) || !isSafeArgument(port))
                return;

            //Add URL ACL
            string cmd = CMD.AddUrlAcl_Wszyscy.Replace("@Endpoint", endpoint.TrimEnd('/', ' '));
            runNetSH(cmd);

            string cmd2 = CMD.AddUrlAcl_Everyone.Replace("@Endpoint", endpoint.TrimEnd('/', ' '));
            runNetSH(cmd2);

            string cmd3 = CMD.AddSSLCert.Replace("@Port", port).Replace("@CertStore", store.ToString()).Replace("@CertHash", certificate.Thumbprint);
            runNetSH(cmd3);
        }

        public void UninstallCertificate(string endpoint, string port)
        {
            // Uses the same screening, then removes the URL ACL and after it the SSL binding for
            // the port.
            if (!isSafeArgument(endpoint) || !isSafeArgument(port))
                return;

            string cmd = CMD.DeleteUrlAcl.Replace("@Endpoint", endpoint.TrimEnd('/', ' '));
            runNetSH(cmd);

            string cmd3 = CMD.DeleteSSLCert.Replace("@Port", port);
            runNetSH(cmd3);
        }

        private static bool isSafeArgument(string value)
        {
            return value == null || !value.Trim().Any(ch => ch == '"' || char.IsWhiteSpace(ch));
        }

        /// <summary>
        /// Blocks until netsh exits; its exit code and output are not read. Close in the finally
        /// block and the using block both release the process.
        /// </summary>
        private void runNetSH(string parameters)
        {
            using (Process process = new Process())
            {
                try
                {
                    ProcessStartInfo startinfo = new ProcessStartInfo();
                    startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                    startinfo.FileName = "netsh";
                    startinfo.Arguments = parameters;
                    process.StartInfo = startinfo;
                    process.Start();
                    process.WaitForExit();
                }
                finally
                {
                    process.Close();
                }
            }
        }
    }
}
