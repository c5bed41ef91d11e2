/*
 * Builds one context string by joining a fresh uppercase GUID and @, an all-zero GUID, fixed
 * marker characters, the assembly file version, the name ALF and the current local time.
 */
using System;
using System.Reflection;

namespace PrilaDex.WebAPI.Base.Helpers
{
    public class ContextInfoHelper
    {
        public static string GetContextInfo()
        {
            // GetExecutingAssembly is the assembly holding this helper, so the version is that
            // library's and not the caller's.
            var version = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>().Version;

            var userGuidPart = $"{Guid.NewGuid().ToString().ToUpper()}@";
            var clientGuidPart = "00000000-0000-0000-0000-000000000000";

            var clientVer = $"$";

            var platform = version;

            var platformVer = $"%";
            var clientName = "ALF";
            var reg = "^0";

            var timeStamp = "&";
            var date1 = DateTime.Now;
            var date1Value = date1.ToString("yyyy-MM-dd HH:mm:s");

            var testInfoPart = "|1#1*";

            return (userGuidPart + clientGuidPart + clientVer + platform + platformVer + clientName + reg + timeStamp + date1Value + testInfoPart);
        }
    }
}
