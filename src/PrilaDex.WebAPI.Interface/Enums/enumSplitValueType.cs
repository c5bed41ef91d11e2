namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Sposób podziału pozycji na aspekty (rozksięgowania)
    /// </summary>
    public enum enumSplitValueType
    {
        /// <summary>Procentowo</summary>
        Percent = 0,
        /// <summary>Kwotowo</summary>
        Amount = 1,
        /// <summary>Ilościowo</summary>
        Quantity = 2
    }
}
