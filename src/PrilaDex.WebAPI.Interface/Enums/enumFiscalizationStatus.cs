namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Status fiskalizacji dokumentu
    /// </summary>
    public enum enumFiscalizationStatus
    {
        /// <summary>Dokument niezafiskalizowany</summary>
        NotFiscalized = 0,
        /// <summary>Dokument zafiskalizowany</summary>
        Fiscalized = 1
    }
}
