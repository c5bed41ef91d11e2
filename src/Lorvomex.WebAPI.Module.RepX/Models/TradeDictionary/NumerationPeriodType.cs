namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary
{
    /// <summary>Declares the kind of document type numbering period</summary>
    public enum NumerationPeriodType : short
    {
        /// <summary>
        /// Ciągła
        /// </summary>
        Permanent = 0,
        /// <summary>
        /// Roczna
        /// </summary>
        Annual = 1,
        /// <summary>
        /// Miesięczna
        /// </summary>
        Monthly = 2,
        /// <summary>
        /// Dzienna
        /// </summary>
        Daily = 3
    }
}
