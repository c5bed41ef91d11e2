namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Jakość zwracanego zdjęcia.
    /// </summary>
    public enum enumPhotoQuality
    {
        /// <summary>Oryginał</summary>
        WysokiejRozdzielczosci = 0,
        /// <summary>Średnia jakość</summary>
        SrednieJakosci = 1,
        /// <summary>Niska jakość</summary>
        NiskiejJakosci = 2,
        /// <summary>Miniatura (niska jakość)</summary>
        Thumbnail = NiskiejJakosci,
    }
}
