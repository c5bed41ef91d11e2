namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Status wydania towaru z dokumentu
    /// </summary>
    public enum enumDocumentStatus
    {
        docsNONE = 0,
        /// <summary>Nie wydano</summary>
        docsNW = 1,
        /// <summary>Wydanie częściowe</summary>
        docsWC = 2,
        /// <summary>Wydanie przygotowane</summary>
        docsWP = 3,
        /// <summary>Towar wydano</summary>
        docsTW = 4
    }
}
