using System;

namespace PrilaDex.WebAPI.Configurator.Models
{
    /// <summary>
    /// Adres sieciowy (endpoint), na którym nasłuchuje WebAPI
    /// </summary>
    public class EndpointModel
    {
        public EndpointModel()
        {
            // Each instance gets a fresh Guid, so two endpoints with identical text are still
            // distinct rows.
            this.Guid = Guid.NewGuid();
        }

        public Guid Guid { get; private set; }

        /// <summary>
        /// http:// lub https://
        /// </summary>
        public string Prefix { get; set; }

        public string Address { get; set; }

        public string Port { get; set; }

        /// <summary>
        /// Pełny adres zapisywany w AddressMapping, np. http://127.0.0.1:8080
        /// </summary>
        public string FullText => string.IsNullOrEmpty(Port)
            ? string.Format("{0}{1}", Prefix, Address)
            : string.Format("{0}{1}:{2}", Prefix, Address, Port);
    }
}
