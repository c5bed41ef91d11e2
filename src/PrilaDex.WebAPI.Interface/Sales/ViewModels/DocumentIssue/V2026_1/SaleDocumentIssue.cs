using PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue.V2026_1
{
    /// <summary>
    /// Nowy dokument sprzedaży od wersji 2026.1 (z podmiotem trzecim)
    /// </summary>
    public class SaleDocumentIssue : PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentIssue
    {
        public DocumentIssueContractor ThirdPartyContractor { get; set; }
    }
}
