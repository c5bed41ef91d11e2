namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Miejsce wykonania wydruku RepX
    /// </summary>
    public enum enumRepXPrintLocation
    {
        /// <summary>
        /// Wydruk wykonywany przez serwer WebAPI
        /// </summary>
        Server = 0,
        /// <summary>
        /// Wydruk wykonywany w systemie ERP
        /// </summary>
        FS = 1
    }
}
