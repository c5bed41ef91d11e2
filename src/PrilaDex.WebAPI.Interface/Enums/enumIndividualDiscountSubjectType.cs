namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Podmiot rabatu indywidualnego.
    /// </summary>
    public enum enumIndividualDiscountSubjectType
    {
        /// <summary>Kontrahent</summary>
        Contractor = 0,
        /// <summary>Rodzaj kontrahenta</summary>
        ContractorKind = 1,
    }
}
