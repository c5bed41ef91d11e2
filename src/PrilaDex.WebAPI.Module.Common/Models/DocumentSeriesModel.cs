/*
 * Holds one numbering series of a document type, linked to that type by DocumentTypeOid; the
 * ClassDefinition attribute sets its table name to WS_DocumentSeries.
 */
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Seria numeracji typu dokumentu.
    /// </summary>
    [ClassDefinition(TableName = "WS_DocumentSeries")]
    public class DocumentSeriesModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int DocumentTypeOid { get; set; }
    }
}
