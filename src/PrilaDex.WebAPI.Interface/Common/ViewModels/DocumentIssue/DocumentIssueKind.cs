namespace PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue
{
    /// <summary>
    /// Rodzaj nowego dokumentu
    /// </summary>
    public class DocumentIssueKind
    {
        public string Code { get; set; }
        public bool AddIfNotExist { get; set; }
    }
}
