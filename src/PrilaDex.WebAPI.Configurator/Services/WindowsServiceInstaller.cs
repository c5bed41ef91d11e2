/*
 * Installs, uninstalls, queries, starts and stops Windows services. Install and uninstall demand
 * an administrator process, then pass the service name and executable path to the .NET installer
 * helper. Status, start and stop wrap ServiceController and report failures by returning null
 * instead of throwing, so callers must treat null as "unknown or failed".
 */
using PrilaDex.WebAPI.Configurator.Interfaces;
using System;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using Microsoft.Win32;

namespace PrilaDex.WebAPI.Configurator.Services
{
    public class WindowsServiceInstaller : IWindowsServiceInstaller
    {
        public bool IsServiceInstalled(string serviceName)
        {
            // Reads the executable path registered for the service; null when the key or the value
            // is absent.
            var value = (string)Registry.GetValue($@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\{serviceName}", "ImagePath", null);
            if (value != null)
            {
                // Strips quotes so a quoted path such as "C:\App\svc.exe" parses as a plain file
                // path.
                value = value.Replace("\"", "");
            }
            // Counts as installed only when the registered executable sits in the same folder as
            // this running assembly, so a same-named service elsewhere reads as not installed.
            return value != null && Path.GetDirectoryName(value) == Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public void InstallService(string serviceName, string fileLocation)
        {
            // Checked first so a non-admin run fails with this message before the installer helper
            // starts.
            if(!this.isElevated())
            {
                throw new Exception("Aplikacja musi być uruchomiona w trybie administratora");
            }

            var arguments = new string[]
            {
                $"/servicename={serviceName}",
                fileLocation
            };
            // Runs the installers in the assembly at fileLocation, with servicename passed as an
            // installer context parameter.
            ManagedInstallerClass.InstallHelper(arguments);
        }

        public void UninstallService(string serviceName, string fileLocation)
        {
            if(!this.isElevated())
            {
                throw new Exception("Aplikacja musi być uruchomiona w trybie administratora");
            }

            // The /u switch makes the same helper uninstall instead of install.
            var arguments = new string[]
            {
                "/u",
                $"/servicename={serviceName}",
                fileLocation
            };
            ManagedInstallerClass.InstallHelper(arguments);
        }

        public ServiceControllerStatus? GetServiceStatus(string name)
        {
            // Stays null when the status can't be read, for example when no service has this name.
            ServiceControllerStatus? result = default;
            try
            {
                using (var sc = new ServiceController(name))
                {
                    result = sc.Status;
                }
            }
            catch
            {
                result = default;
            }
            return result;
        }

        public ServiceControllerStatus? RunService(string name, TimeSpan timeout)
        {
            ServiceControllerStatus? result = default;
            using (var sc = new ServiceController(name))
            {
                try
                {
                    // An already running service is returned as is, without calling Start.
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        result = sc.Status;
                    }
                    else
                    {
                        sc.Start();
                        // Polls until the status leaves StartPending; each pass waits up to
                        // timeout for Running, and a timeout ends the loop keeping the last read
                        // status, such as StartPending.
                        while (true)
                        {
                            try
                            {
                                sc.Refresh();
                                result = sc.Status;
                                if (result != ServiceControllerStatus.StartPending)
                                {
                                    break;
                                }
                                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                                sc.Refresh();
                            }
                            catch (System.ServiceProcess.TimeoutException) { break; }
                        }
                    }
                }
                catch
                {
                    // Any other failure, such as Start being refused, yields null.
                    result = default;
                }
            }
            return result;
        }

        public ServiceControllerStatus? StopService(string name, TimeSpan timeout)
        {
            ServiceControllerStatus? result = default;
            try
            {
                using (var sc = new ServiceController(name))
                {
                    // An already stopped service is returned without calling Stop.
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        result = sc.Status;
                    }
                    else
                    {
                        sc.Stop();
                        // A timeout here throws, so the catch returns null rather than a pending
                        // status as RunService does.
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                        sc.Refresh();
                        result = sc.Status;
                    }
                }
            }
            catch
            {
                result = default;
            }
            return result;
        }

        private bool isElevated()
        {
            // Treats the process as elevated when its token owner is the built-in Administrators
            // group.
            return WindowsIdentity.GetCurrent().Owner.IsWellKnown(WellKnownSidType.BuiltinAdministratorsSid);
        }
    }
}
