namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Metoda rozchodu (rozliczania) towaru.
    /// </summary>
    public enum enumSettlementMethod
    {
        /// <summary>Nie pokazuj</summary>
        NotShow = 0,
    }
}
