/*
 * Read model for one row of a sale document list. It carries flags, dates, parties, totals and
 * external identifiers and has no mapping configuration of its own.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentListElementModel : IReadModel
	{
		public int Oid { get; set; }

		public string DocumentNumber { get; set; }

		public bool Active { get; set; }

		/// <summary>
		/// The status flags are short, not bool, so callers compare them with numbers instead of
		/// treating them as true or false.
		/// </summary>
		public short Canceled { get; set; } //short:WS_Sales.Canceled 

		public short Buffer { get; set; } //short:WS_Sales.Buffer 

		public short Settled { get; set; } //short:WS_Sales.Settled 

		public DateTime? IssueDate { get; set; }

		public DateTime? SaleDate { get; set; }

		public DateTime? MaturityDate { get; set; }

		public string TypeCode { get; set; }

		public string Series { get; set; }

		public int NumberInSeries { get; set; }

		public int IssuerOid { get; set; }

		/// <summary>
		/// Buyer, recipient and third party are nullable, so a row can lack any of them. Issuer and
		/// department are plain ints that default to 0 when not filled.
		/// </summary>
		public int? BuyerOid { get; set; }

		public int? RecipientOid { get; set; }

		public int? ThirdPartyContractorId { get; set; }

		public int DepartmentOid { get; set; }

		public decimal NetValuePLN { get; set; } //float:WS_Sales.NetValuePLN 

		public decimal VatValuePLN { get; set; } //float:WS_Sales.VatValuePLN 

		public decimal NetValue { get; set; } //float:WS_Sales.NetValue 

		public decimal GrossValue { get; set; } //float:WS_Sales.GrossValue 

		public decimal IncomeValue { get; set; }    //float:WS_Sales.IncomeValue

		public string Currency { get; set; }

		public string Description { get; set; }

		public bool IsSmeProcedure { get; set; }

		public int TypeExternal { get; set; }

		public int? IdExternal { get; set; }

		public string Id2External { get; set; }

		public int? StatusKSeF { get; set; }

		/// <summary>
		/// This is nullable here, while the full document model declares eInvoice as a plain bool.
		/// </summary>
		public bool? eInvoice { get; set; }
	}
}
