/*
 * Entity class that maps rows of the TW table in the HM schema, the parent side of the one-to-many
 * link to HmCn. Each property is bound to its column by name through the Column attribute. The
 * Required and MaxLength annotations tell EF Core which columns are non-nullable and how long the
 * string columns may be. Every value-type property without Required is declared nullable, so a
 * NULL in that column can still be read. EF Core fills the HmCn collection with the CN rows whose
 * Idpm equals this Id, once those rows are loaded.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models.DbModels
{
    [Table("TW", Schema = Schema)]
    public class HmTw
    {
        /// <summary>
        /// Fed to the Table attribute above; HmCn declares the same value for the CN table.
        /// </summary>
        const string Schema = "HM";

        [Key]
        [Required]
        [Column("id")]
        public int Id { get; set; }
        [Required]
        [Column("flag")]
        public short Flag { get; set; }
        /// <summary>
        /// Aktywny is mapped as bool, unlike the short flag columns around it and the short Aktywna
        /// column of HmCn.
        /// </summary>
        [Required]
        [Column("aktywny")]
        public bool Aktywny { get; set; }
        [Required]
        [Column("subtyp")]
        public short Subtyp { get; set; }
        [Required]
        [Column("typ")]
        public short Typ { get; set; }
        [Required]
        [Column("znacznik")]
        public short Znacznik { get; set; }

        [Column("rodzaj")]
        public int? Rodzaj { get; set; }
        [Column("katalog")]
        public int? Katalog { get; set; }
        [Required]
        [Column("info")]
        public short Info { get; set; }
        [Required]
        [MaxLength(40)]
        [Column("kod")]
        public string Kod { get; set; }
        [Required]
        [MaxLength(100)]
        [Column("nazwa")]
        public string Nazwa { get; set; }
        [Required]
        [MaxLength(150)]
        [Column("kodpaskowy")]
        public string Kodpaskowy { get; set; }
        [Column("vatsp")]
        public int? Vatsp { get; set; }
        [Required]
        [MaxLength(20)]
        [Column("sww")]
        public string Sww { get; set; }
        [Required]
        [Column("zaokrag")]
        public short Zaokrag { get; set; }
        [Column("idlongname")]
        public int? Idlongname { get; set; }
        [Required]
        [MaxLength(24)]
        [Column("kontofk")]
        public string Kontofk { get; set; }
        [Required]
        [Column("metoda")]
        public short Metoda { get; set; }
        [Required]
        [Column("przelicz")]
        public short Przelicz { get; set; }
        /// <summary>
        /// Szablon and RecurringInvoiceTemplate are the only string columns here without Required,
        /// so they may hold null.
        /// </summary>
        [MaxLength(100)]
        [Column("szablon")]
        public string Szablon { get; set; }
        [Required]
        [MaxLength(40)]
        [Column("nazwaFiskal")]
        public string NazwaFiskal { get; set; }
        [Required]
        [MaxLength(8)]
        [Column("jmdod1")]
        public string Jmdod1 { get; set; }
        /// <summary>
        /// Declared with the Double spelling; it maps exactly like the double columns below.
        /// </summary>
        [Required]
        [Column("przeljmdod1")]
        public Double Przeljmdod1 { get; set; }
        [Required]
        [MaxLength(8)]
        [Column("jmdod2")]
        public string Jmdod2 { get; set; }
        [Required]
        [Column("przeljmdod2")]
        public Double Przeljmdod2 { get; set; }
        [Required]
        [Column("stanmin")]
        public double Stanmin { get; set; }
        [Required]
        [Column("stanmax")]
        public double Stanmax { get; set; }
        [Required]
        [MaxLength(40)]
        [Column("typks")]
        public string Typks { get; set; }
        [Required]
        [MaxLength(8)]
        [Column("jm")]
        public string Jm { get; set; }
        [Required]
        [Column("jmdef")]
        public short Jmdef { get; set; }
        [Required]
        [MaxLength(8)]
        [Column("jmdom")]
        public string Jmdom { get; set; }
        [Required]
        [Column("przeljmdom")]
        public double Przeljmdom { get; set; }
        [Required]
        [Column("negoc")]
        public short Negoc { get; set; }
        [Column("super")]
        public int? Super { get; set; }
        [Column("createdBy")]
        public int? CreatedBy { get; set; }
        /// <summary>
        /// CreatedBy, CreatedDate, ModifiedBy and ModifiedDate are all nullable, so rows that lack
        /// these values still load.
        /// </summary>
        [Column("createdDate")]
        public DateTime? CreatedDate { get; set; }
        [Column("modifiedBy")]
        public int? ModifiedBy { get; set; }
        [Column("modifiedDate")]
        public DateTime? ModifiedDate { get; set; }
        [Required]
        [MaxLength(10)]
        [Column("pcn")]
        public string Pcn { get; set; }
        [Required]
        [Column("przelkg")]
        public double Przelkg { get; set; }
        [Required]
        [Column("przeluz")]
        public double Przeluz { get; set; }
        [Required]
        [Column("przelit")]
        public short Przelit { get; set; }
        [Required]
        [MaxLength(8)]
        [Column("jmuzup")]
        public string Jmuzup { get; set; }
        [Required]
        [Column("fundusz")]
        public int Fundusz { get; set; }
        [Required]
        [Column("odwrotneObc")]
        public short OdwrotneObc { get; set; }
        [Required]
        [Column("vat50")]
        public short Vat50 { get; set; }
        [Required]
        [Column("subtypext")]
        public short Subtypext { get; set; }
        /// <summary>
        /// Mpp, like Aktywny, is a bool column, while most of the other switches here use short.
        /// </summary>
        [Required]
        [Column("mpp")]
        public bool Mpp { get; set; }
        /// <summary>
        /// The property name keeps the column's own spelling, underscore included.
        /// </summary>
        [Required]
        [MaxLength(10)]
        [Column("JPK_V7")]
        public string JPK_V7 { get; set; }
        [MaxLength(100)]
        [Column("RecurringInvoiceTemplate")]
        public string RecurringInvoiceTemplate { get; set; }

        /// <summary>
        /// Filled by EF Core through the relationship set up in the context's MapHmTW; it stays
        /// null unless the related CN rows are loaded, for example with Include.
        /// </summary>
        public IEnumerable<HmCn> HmCn { get; set; }
    }
}
