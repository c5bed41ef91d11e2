namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Szablon dostaw towaru.
    /// </summary>
    public enum enumDeliverSchema
    {
        /// <summary>Brak szablonu</summary>
        None = 0,
    }
}
