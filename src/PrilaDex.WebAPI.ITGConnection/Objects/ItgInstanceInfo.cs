namespace PrilaDex.WebAPI.ITGConnection.Objects
{
    /// <summary>
    /// Informacja o uruchomionej instancji ITG programu Finanse i Księgowość w puli.
    /// </summary>
    public class ItgInstanceInfo
    {
        public string Seed { get; set; }

        public string Firm { get; set; }

        public string User { get; set; }
    }
}
