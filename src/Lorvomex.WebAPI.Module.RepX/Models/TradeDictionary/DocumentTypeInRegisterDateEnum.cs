namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary
{
    /// <summary>
    /// Declares the kind of date printed on a trade document in the register.
    /// </summary>
    public enum DocumentTypeInRegisterDateEnum : short
    {
        /// <summary>
        /// Values start at 1. No member is zero, so the default value has no name.
        /// </summary>
        SaleDate = 1,
        IssueDate = 2,
        ForeignDocumentDate = 3,
        TransferDate = 4,
        PurchaseDate = 5
    }
}
