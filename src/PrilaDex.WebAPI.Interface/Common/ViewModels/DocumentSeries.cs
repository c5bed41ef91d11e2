/*
 * Numbering series data, tied to its document type only by the plain integer DocumentTypeId, not
 * an object reference.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Seria numeracji typu dokumentu
    /// </summary>
    public class DocumentSeries
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int DocumentTypeId { get; set; }
    }
}
