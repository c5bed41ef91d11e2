/*
 * Maps a row of the HM.MG table. Each row holds a document number and state flags, operation,
 * issue and due dates, and series numbering. It also holds the issuer, the contractor, two
 * warehouse links, and net, document, income and outcome amounts.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    [Table("MG", Schema = "HM")]
    public class WarehouseDocumentModel
    {
        /// <summary>
        /// Here Oid maps a column named Id, while other models in this folder map a lowercase id
        /// column.
        /// </summary>
        [Column("Id")]
        public int Oid { get; set; }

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

        /// <summary>
        /// OperationDate maps data and IssueDate maps datasp, which is the reverse of
        /// DocumentModel, where data backs IssueDate.
        /// </summary>
        [Column("data")]
        public DateTime? OperationDate { get; set; }

        [Column("datasp")]
        public DateTime? IssueDate { get; set; }

        [Column("termin")]
        public DateTime? MaturityDate { get; set; }

        [Column("typ_dk")]
        public string TypeCode { get; set; }

        [Column("seria")]
        public string Series { get; set; }

        [Column("serianr")]
        public int NumberInSeries { get; set; }

        [Column("wystawil")]
        public int? IssuerOid { get; set; }

        [Column("khid")]
        public int? ContractorOid { get; set; }

        /// <summary>
        /// ReceivingWarehouseOid maps khdzial, a column separate from magazyn, which backs
        /// WarehouseOid.
        /// </summary>
        [Column("khdzial")]
        public int? ReceivingWarehouseOid { get; set; }

        [Column("magazyn")]
        public int? WarehouseOid { get; set; }

        [Column("Netto")]
        public double NetValue { get; set; }

        [Column("wartoscWz")]
        public double DocumentValue { get; set; }

        [Column("przychod")]
        public double IncomeValue { get; set; }

        [Column("rozchod")]
        public double OutcomeValue { get; set; }

        [Column("opis")]
        public string Description { get; set; }

        [Column("subtyp")]
        public short Subtyp { get; set; }

        /// <summary>
        /// The lowercase property type maps the typ column, while Subtyp above maps subtyp.
        /// </summary>
        [Column("typ")]
        public short type { get; set; }
    }


}
