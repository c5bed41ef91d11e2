using System;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Zamówienie od odbiorcy powiązane z dokumentem sprzedaży
    /// </summary>
    public class SaleDocumentZMO
    {
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? SaleDate { get; set; }
        public int RecipientId { get; set; }
        public int BuyerId { get; set; }
    }
}
