/*
 * Maps a row of the HM.DK document table onto named properties, with each database column name
 * kept in a Column attribute. Amounts in PLN and in the document currency are held as doubles. The
 * Flag word is exposed both raw and through IsIssuedByBuyer, which reads and writes one bit of it
 * and leaves the other bits alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    [Table("DK", Schema = "HM")]
    public class DocumentModel
    {
        [Key, Column("id")]
        public int Id { get; set; }

        [Column("flag")]
        public short Flag { get; set; }

        [Column("typ")]
        public short Type { get; set; }

        [Column("kod")]
        public string DocumentNumber { get; set; }

        [Column("aktywny")]
        public bool Active { get; set; }

        [Column("anulowany")]
        public short Canceled { get; set; }

        [Column("bufor")]
        public short Buffer { get; set; }

        [Column("ok")]
        public short Settled { get; set; }

        [Column("data")]
        public DateTime? IssueDate { get; set; }

        [Column("datasp")]
        public DateTime? PurchaseDate { get; set; }

        [Column("datawplywu")]
        public DateTime? ReceiveDate { get; set; }

        [Column("plattermin")]
        public DateTime? MaturityDate { get; set; }

        [Column("data_obcy")]
        public DateTime? ForeignDocumentDate { get; set; }

        [Column("typ_dk")]
        public string TypeCode { get; set; }

        [Column("seria")]
        public string Series { get; set; }

        [Column("serianr")]
        public int NumberInSeries { get; set; }

        [Column("wystawil")]
        public int? IssuerOid { get; set; }

        [Column("khid")]
        public int? SellerOid { get; set; }

        [Column("odid")]
        public int? DelivererOid { get; set; }

        [Column("magazyn")]
        public int? DepartmentOid { get; set; }

        [Column("netto")]
        public double NetValuePLN { get; set; }

        [Column("vat")]
        public double VatValuePLN { get; set; }

        [Column("walNetto")]
        public double NetValue { get; set; }

        [Column("walBrutto")]
        public double GrossValue { get; set; }

        [Column("waluta")]
        public string Currency { get; set; }

        [Column("opis")]
        public string Description { get; set; }

        [Column("subtyp")]
        public short SubTyp { get; set; }

        /// <summary>
        /// NotMapped keeps this computed view out of the column list, so it is stored only through
        /// Flag.
        /// </summary>
        [NotMapped]
        public bool IsIssuedByBuyer
        {
            // Bit 64 of Flag carries the issued-by-buyer mark; for example, Flag 65 gives true and
            // Flag 1 gives false.
            get => (this.Flag & 64) != 0;

            // Setting true ORs in 64 and setting false masks it out with ~64, so the other bits
            // keep their values; for example, Flag 70 set to false becomes 6.
            set => this.Flag = value
                               ? (short)(this.Flag | 64)
                               : (short)(this.Flag & ~64);
        }
    }
}
