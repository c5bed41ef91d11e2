/*
 * Holds a sale document's header fields: number, state flags, dates, series numbering, parties,
 * department, and values in PLN and in the document currency. Unlike the sibling models it has no
 * Table or Column attributes, so nothing here ties its properties to particular columns.
 */
using System;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    public class SaleDocumentModel
    {
        public int Oid { get; set; }

        public string DocumentNumber { get; set; }

        public bool Active { get; set; }

        public short Canceled { get; set; }

        public short Buffer { get; set; }

        public short Settled { get; set; }

        public DateTime? IssueDate { get; set; }

        public DateTime? SaleDate { get; set; }

        public DateTime? MaturityDate { get; set; }

        public string TypeCode { get; set; }

        public string Series { get; set; }

        public int NumberInSeries { get; set; }

        public int? IssuerOid { get; set; }

        public int? BuyerOid { get; set; }

        public int? RecipientOid { get; set; }

        public int? ThirdPartyPersonId { get; set; }

        /// <summary>
        /// DepartmentOid is non-nullable, unlike the party ids above, so every instance carries a
        /// department value, 0 by default.
        /// </summary>
        public int DepartmentOid { get; set; }

        public double NetValuePLN { get; set; }

        public double VatValuePLN { get; set; }

        public double NetValue { get; set; }

        public double GrossValue { get; set; }

        public double IncomeValue { get; set; }

        public string Currency { get; set; }

        public string Description { get; set; }
    }


}
