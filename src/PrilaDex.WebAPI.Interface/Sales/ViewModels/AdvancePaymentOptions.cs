/*
 * Amount plus two flags, IsLast and AutomaticFillPositions, passed to IssueAdvancePayment in
 * ISalesIssueController.
 */
namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Parametry wystawienia faktury zaliczkowej
    /// </summary>
    public class AdvancePaymentOptions
    {
        public bool IsLast { get; set; }
        public decimal Value { get; set; }
        public bool AutomaticFillPositions { get; set; }
    }
}
