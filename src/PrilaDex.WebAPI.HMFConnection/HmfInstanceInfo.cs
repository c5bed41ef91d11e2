namespace PrilaDex.WebAPI.HMFConnection
{
    /// <summary>
    /// Informacja o uruchomionej instancji programu Handel w puli.
    /// </summary>
    public class HmfInstanceInfo
    {
        /// <summary>
        /// Pool-assigned number, ascending in creation order. InstancesInfo sorts by it.
        /// </summary>
        public int Seed { get; set; }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string Firm { get; set; }

        public string User { get; set; }

        /// <summary>Czy instancja wykonuje teraz akcję.</summary>
        public bool IsBusy { get; set; }
    }
}
