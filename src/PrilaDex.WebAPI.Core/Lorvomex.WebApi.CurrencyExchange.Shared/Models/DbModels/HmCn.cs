/*
 * Entity class that maps rows of the CN table in the HM schema, with each property bound to its
 * column by the Column attribute. The Required and MaxLength annotations tell EF Core which
 * columns are non-nullable and how long the string columns may be. Idpm is the nullable foreign
 * key that the context links to HmTw, and the HmTw navigation holds the parent row once it is
 * loaded.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models.DbModels
{
    [Table("CN", Schema = Schema)]
    public class HmCn
    {
        /// <summary>
        /// Passed to the Table attribute above through its Schema argument; HmTw declares the same
        /// value for the TW table.
        /// </summary>
        const string Schema = "HM";

        [Key]
        [Required]
        [Column("id")]
        public int Id { get; set; }
        [Required]
        [Column("flag")]
        public short Flag { get; set; }
        [Required]
        [Column("typ")]
        public short Typ { get; set; }
        [Required]
        [Column("subtyp")]
        public short Subtyp { get; set; }

        /// <summary>
        /// Nullable, so a CN row can exist with no parent; the context treats this column as the
        /// optional foreign key to HmTw.Id.
        /// </summary>
        [Column("idpm")]
        public int? Idpm { get; set; }
        [Column("idpd")]
        public int? Idpd { get; set; }

        [Required]
        [Column("typpd")]
        public short Typpd { get; set; }

        [Column("idck")]
        public int? Idck { get; set; }

        [Required]
        [Column("typpar")]
        public short Typpar { get; set; }
        [Required]
        [Column("parametr")]
        public double Parametr { get; set; }
        [Required]
        [Column("typceny")]
        public short Typceny { get; set; }
        [Required]
        [Column("cena")]
        public double Cena { get; set; }
        [Required]
        [MaxLength(3)]
        [Column("waluta")]
        public string Waluta { get; set; }
        [Required]
        [Column("aktywna")]
        public short Aktywna { get; set; }
        [Required]
        [Column("flagcen")]
        public short FlagCen { get; set; }
        [Column("datastart")]
        public DateTime? DataStart { get; set; }
        [Column("dataend")]
        public DateTime? DataEnd { get; set; }
        [Column("createdBy")]
        public int? CreatedBy { get; set; }
        [Required]
        [MaxLength(40)]
        [Column("opis")]
        public string Opis { get; set; }

        public HmTw HmTw { get; set; }
    }
}
