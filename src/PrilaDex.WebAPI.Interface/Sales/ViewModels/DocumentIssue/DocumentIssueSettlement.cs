using System;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue
{
    /// <summary>
    /// Rozliczenie (wpłata) dokumentu sprzedaży
    /// </summary>
    public class DocumentIssueSettlement
    {
        public decimal Value { get; set; }
        public DateTime? SettlementDate { get; set; }
    }
}
