using PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels.CorrectionIssue.V2026_1
{
    /// <summary>
    /// Nowa korekta dokumentu sprzedaży od wersji 2026.1 (z podmiotem trzecim)
    /// </summary>
    public class SaleCorrectionIssue : PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleCorrectionIssue
    {
        public DocumentIssueContractor ThirdPartyContractor { get; set; }
    }
}
