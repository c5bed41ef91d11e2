namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Kierunek sortowania stron listy.
    /// </summary>
    public enum enumOrderByType
    {
        /// <summary>Rosnąco</summary>
        Ascending = 0,
        /// <summary>Malejąco</summary>
        Descending = 1,
    }
}
