/*
 * Maps the HM.RtfNotes table, where each row holds Text attached to one element, located by the
 * TableId and ElementId pair.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    [Table("RtfNotes", Schema = "HM")]
    public class RtfNotesModel
    {
        [Column("Id")]
        public int Id { get; set; }

        [Column("TableId")]
        public int TableId { get; set; }

        [Column("ElementId")]
        public int ElementId { get; set; }

        [Column("Text")]
        public string Text { get; set; }
    }
}
