/*
 * Pairs a document id with its external metadata, held as text.
 */
namespace Lorvomex.WebApi.Domain.Models
{
    public class DocumentExternalMetadata
    {
        public int DocumentId { get; set; }
        public string ExternalMetadata { get; set; }
    }
}
