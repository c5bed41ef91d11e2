/*
 * Identifies a new document's payment registry by Id and Code, with an account number; Id defaults
 * to 0 when unset.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue
{
    /// <summary>
    /// Rejestr płatności nowego dokumentu
    /// </summary>
    public class DocumentIssuePaymentRegistry
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string AccountNumber { get; set; }
    }
}
