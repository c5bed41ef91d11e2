/*
 * Holds settlement totals for one currency: the amount fields of DocumentSettlement without any
 * document data.
 */
namespace PrilaDex.WebAPI.Module.Sales.Reports.ViewModels
{
    public class DocumentSettlementSummary
    {        
        public string Currency { get; set; }
        public decimal TotalValue { get; set; }
        public decimal LeftToPay { get; set; }
    }
}
