namespace PrilaDex.WebAPI.Configurator.ResX
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Szablony poleceń netsh (CMD.resx)
    /// </summary>
    internal class CMD
    {
        private static ResourceManager resourceMan;

        internal CMD()
        {
        }

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("PrilaDex.WebAPI.Configurator.ResX.CMD", typeof(CMD).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string AddUrlAcl_Wszyscy => ResourceManager.GetString("AddUrlAcl_Wszyscy", Culture);

        internal static string AddUrlAcl_Everyone => ResourceManager.GetString("AddUrlAcl_Everyone", Culture);

        internal static string AddSSLCert => ResourceManager.GetString("AddSSLCert", Culture);

        internal static string DeleteUrlAcl => ResourceManager.GetString("DeleteUrlAcl", Culture);

        internal static string DeleteSSLCert => ResourceManager.GetString("DeleteSSLCert", Culture);
    }
}
