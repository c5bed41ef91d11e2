using System;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Dokument WZ powiązany z dokumentem sprzedaży
    /// </summary>
    public class SaleDocumentWZ
    {
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? OperationDate { get; set; }
        public int RecipientId { get; set; }
    }
}
