/*
 * Maps a row of the HM.RZ table. Each row holds a quantity and a value for a product in a
 * warehouse, optionally for a contractor, with reservation and due dates. It also carries nullable
 * links to a document and a position, each given as a type code and an id.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    [Table("RZ", Schema = "HM")]
    public class ReservationModel
    {

        [Column("id")]
        public int Oid { get; set; }

        [Column("subtyp")]
        public short Type { get; set; }

        [Column("typ")]
        public short Kind { get; set; }

        [Column("idkh")]
        public int? ContractorOid { get; set; }

        [Column("idtw")]
        public int? ProductOid { get; set; }

        [Column("magazyn")]
        public int? WarehouseOid { get; set; }

        [Column("data")]
        public DateTime? ReservationDate { get; set; }

        [Column("termin")]
        public DateTime? MaturityDate { get; set; }

        [Column("iloscrz")]
        public double Quantity { get; set; }

        [Column("wartosc")]
        public double Value { get; set; }

        /// <summary>
        /// Every link field is nullable, so a row may carry no document or position reference at
        /// all.
        /// </summary>
        [Column("bazadokrz")]
        public short? DocumentType { get; set; }

        [Column("bazapozrz")]
        public short? PositionType { get; set; }

        [Column("iddokrz")]
        public int? DocumentOid { get; set; }

        [Column("idpozrz")]
        public int? PositionOid { get; set; }
    }
}
