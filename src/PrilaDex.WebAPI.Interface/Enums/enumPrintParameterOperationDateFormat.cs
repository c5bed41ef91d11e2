namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Format daty sprzedaży na wydruku
    /// </summary>
    public enum enumPrintParameterOperationDateFormat
    {
        /// <summary>Data dzienna</summary>
        Day = 0,
        /// <summary>Miesiąc i rok</summary>
        Month = 1
    }
}
