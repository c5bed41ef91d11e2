/*
 * Identifies the running program. The version helper reads the main executable's file version as
 * 'major.minor'. The id helper hashes the machine's MachineGuid registry value, the lowercased
 * executable path and that version with MD5, giving a GUID that stays fixed while those three
 * inputs do.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

namespace PrilaDex.WebAPI.Base.Helpers
{
    public static class OtherHelpers
    {
        public static string GetFileVersion()
        {
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Process.GetCurrentProcess().MainModule?.FileName);
            if (fileVersion.FileVersion == null)
            {
                throw new Exception("Nie udało się zidentyfikować wersji pliku wykonywalnego.");
            }

            return String.Format("{0}.{1}", fileVersion.FileMajorPart, fileVersion.FileMinorPart);
        }

        public static Guid GetWebApiUniqueId()
        {
            string value;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Cryptography"))
            {
                value = key.GetValue("MachineGuid")?.ToString();
            }

            string file = Process.GetCurrentProcess().MainModule?.FileName.ToLower();
            string version = GetFileVersion();
            string input = value + "|" + file + "|" + version;
            using (MD5 md5 = MD5.Create())
            {
                // MD5 yields 16 bytes, the length the Guid byte-array constructor takes.
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }
    }
}
