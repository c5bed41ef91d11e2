namespace PrilaDex.WebAPI.Core.Interfaces
{
    /// <summary>
    /// Informacja o możliwości wykonania warunkowej inicjalizacji komponentu
    /// </summary>
    public class ConditionalLoadResult
    {
        /// <summary>
        /// Konstruktor prywatny 
        /// </summary>
        private ConditionalLoadResult(bool canLoad, string reason)
        {
            CanLoad = canLoad;
            Reason = reason;
        }

        /// <summary>
        /// Informacja, czy warunek załadowania komponentu jest spełniony
        /// </summary>
        public bool CanLoad { get; }


        /// <summary>
        /// Opcjonalne uzasadnienie dlaczego nie można załadować komponentu.
        /// </summary>
        public string Reason { get; }

        /// <summary>
        /// Metoda fabrykująca - opakowuje kolejno sprawdzany warunek
        /// </summary>
        public static ConditionalLoadResult Allowed()
        {
            // Allowed results always carry an empty reason, never null.
            return new ConditionalLoadResult(true, string.Empty);
        }

        /// <summary>
        /// Metoda fabrykująca - opakowuje kolejno sprawdzany warunek
        /// </summary>
        public static ConditionalLoadResult NotAllowed(string reason)
        {
            // The reason is stored as given; null is not replaced with empty text.
            return new ConditionalLoadResult(false, reason);
        }
    }
}
