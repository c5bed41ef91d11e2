/*
 * One entry of a document's correction sequence: its No, the correction document's Id and number,
 * and optional sale and issue dates.
 */
using System;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Element sekwencji korekt dokumentu
    /// </summary>
    public class SaleDocumentCorrection
    {
        public int No { get; set; }
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? IssueDate { get; set; }
    }
}
