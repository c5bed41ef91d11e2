namespace PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue
{
    /// <summary>
    /// Kontrahent nowego dokumentu: wskazany (Id/Code) lub jednorazowy (Data)
    /// </summary>
    public class DocumentIssueContractor
    {
        public int? Id { get; set; }
        public string Code { get; set; }
        public bool RecalculatePrices { get; set; }
        public DocumentIssueContractorData Data { get; set; }
    }
}
