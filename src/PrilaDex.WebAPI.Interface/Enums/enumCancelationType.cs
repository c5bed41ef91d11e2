namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Stan anulowania dokumentu (kolumna "anulowany" dokumentów HM)
    /// </summary>
    public enum enumCancelationType
    {
        /// <summary>
        /// Dokument nieanulowany
        /// </summary>
        NotCanceled = 0,

        /// <summary>
        /// Dokument anulowany
        /// </summary>
        Canceled = 1
    }
}
