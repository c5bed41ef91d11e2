/*
 * A new-document position: the base element fields plus a VAT rate and Elements, a list of nested
 * set elements that carry no VAT rate of their own.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Pozycja nowego dokumentu sprzedaży
    /// </summary>
    public class SaleDocumentIssuePosition : SaleDocumentIssuePositionElement
    {
        public VatRateBase VatRate { get; set; }
        public List<SaleDocumentIssuePositionElement> Elements { get; set; }
    }
}
