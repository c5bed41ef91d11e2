namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Tryb kryterium filtra: wartość lub zakres od-do.
    /// </summary>
    public enum enumFilterCriteriaMode
    {
        /// <summary>Wartość</summary>
        value = 0,
        /// <summary>Zakres od-do</summary>
        range = 1,
    }
}
