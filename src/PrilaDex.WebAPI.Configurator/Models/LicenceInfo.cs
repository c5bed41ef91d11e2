using System;

namespace PrilaDex.WebAPI.Configurator.Models
{
    /// <summary>
    /// Posiada informacje dotyczące wybranych licencji
    /// </summary>
    public class LicenceInfo
    {
        /// <summary>
        /// Ustawia numer licencji
        /// </summary>
        public string ModuleNumber { get; set; }

        /// <summary>
        /// Czy licencja jest zaznaczona
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Czy licencje jest dostępna dla wybranej firmy
        /// </summary>
        public bool IsAvailable { get; set; }

        /// <summary>
        /// Data Ważności do
        /// </summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Licencja sieciowa (UŻYTKOWNICY) ilość dozwolonych użytkowników
        /// </summary>
        public int? UseLimit { get; set; }

        /// <summary>
        /// Licencja sieciowa (SESJE) ilość dozwolonych sesji
        /// </summary>
        public int? SessionLimit { get; set; }

        /// <summary>
        /// Licencja multiunit lub multicompany (wielofirmowość)
        /// </summary>
        public bool IsMulticompany { get; set; }

        /// <summary>
        /// Obecna ilość zalogowanych użytkowników
        /// </summary>
        public int? UseLimitCount { get; set; }

        /// <summary>
        /// Obecna ilość sesji
        /// </summary>
        public int? SessionLimitCount { get; set; }
    }
}
