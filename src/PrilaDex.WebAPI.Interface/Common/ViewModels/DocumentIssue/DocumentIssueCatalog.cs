/*
 * Names a new document's catalog by full path, with a flag asking that it be added when absent.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue
{
    /// <summary>
    /// Katalog nowego dokumentu
    /// </summary>
    public class DocumentIssueCatalog
    {
        public string FullPath { get; set; }
        public bool AddIfNotExist { get; set; }
    }
}
