/*
 * Seed, server, database, firm and user of one instance, as listed in Ping's ActiveHMFInfo and
 * ActiveITGInfo.
 */
namespace PrilaDex.WebAPI.Interface.ViewModels
{
    public class InstanceInfo
    {
        public string Seed { get; set; }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string Firm { get; set; }

        public string User { get; set; }
    }
}
