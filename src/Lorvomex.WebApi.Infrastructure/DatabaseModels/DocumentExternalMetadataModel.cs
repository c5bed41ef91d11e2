/*
 * Maps one row of the HM.DocumentsExternalMetadata table, pairing a free-text ExternalMetadata
 * payload with a document identified by DocumentId together with DocumentType.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    [Table("DocumentsExternalMetadata", Schema = "HM")]
    public class DocumentExternalMetadataModel
    {
        [Column("Oid")]
        public int Oid { get; set; }

        [Column("DocumentId")]
        public int DocumentId { get; set; }

        [Column("DocumentType")]
        public int DocumentType { get; set; }

        [Column("ExternalMetadata")]
        public string ExternalMetadata { get; set; }
    }
}
