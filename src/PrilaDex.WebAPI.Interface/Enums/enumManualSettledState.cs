namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Stan ręcznego rozliczenia dokumentu
    /// </summary>
    public enum enumManualSettledState
    {
        /// <summary>Brak ręcznego rozliczenia</summary>
        msNONE = 0,
        /// <summary>Rozliczony ręcznie</summary>
        msDONE = 1,
        /// <summary>Rozliczenie wymuszone</summary>
        msFORCE = 2
    }
}
