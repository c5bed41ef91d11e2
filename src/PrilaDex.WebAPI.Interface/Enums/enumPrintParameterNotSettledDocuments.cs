namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Drukowanie nierozliczonych dokumentów kontrahenta
    /// </summary>
    public enum enumPrintParameterNotSettledDocuments
    {
        /// <summary>Nie drukuj</summary>
        Empty = 0,
        /// <summary>Nie drukuj (nazwa używana przez XtraReportDocument)</summary>
        None = Empty,
        /// <summary>Nierozliczone na dzień wystawienia dokumentu</summary>
        NotSettledForIssueDate = 1,
        /// <summary>Nierozliczone na dzień wydruku</summary>
        NotSettledForPrintDate = 2
    }
}
