namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Sposób łączenia cennika z rabatami.
    /// </summary>
    public enum enumPriceListConnectionType
    {
        /// <summary>Łącz</summary>
        AND = 0,
        /// <summary>Wybierz lepszy</summary>
        OR = 1,
    }
}
