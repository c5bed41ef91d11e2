namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Oznaczenie egzemplarza na wydruku
    /// </summary>
    public enum enumPrintParameterDocumentStatus
    {
        All = 0,
        Original = 1,
        Copy = 2,
        OriginalCopy = 3,
        Nothing = 4,
        Own = 5
    }
}
