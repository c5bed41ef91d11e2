namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Rodzaj zmiany obiektu w synchronizacji przyrostowej.
    /// </summary>
    public enum enumIncrementalSyncModifyType
    {
        /// <summary>Dodany</summary>
        Inserted = 0,
        /// <summary>Zmieniony</summary>
        Updated = 1,
        /// <summary>Usunięty</summary>
        Deleted = 2,
        /// <summary>Usunięty (nazwa starszej wersji)</summary>
        Delete = Deleted,
    }
}
