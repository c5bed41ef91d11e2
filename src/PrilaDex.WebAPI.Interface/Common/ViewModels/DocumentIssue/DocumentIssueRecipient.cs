namespace PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue
{
    /// <summary>
    /// Odbiorca nowego dokumentu (z kodem adresu dostawy)
    /// </summary>
    public class DocumentIssueRecipient : DocumentIssueContractor
    {
        public string DeliveryAddressCode { get; set; }
    }
}
