/*
 * Read model for the document being corrected, with its buffer and cancel flags, master link,
 * character, dates, currency and payment settings.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentPreviousModel : IReadModel
	{
		public int Oid { get; set; }

		public string DocumentNumber { get; set; }

		public short Buffer { get; set; }

		public short Canceled { get; set; }

		/// <summary>
		/// This is nullable, so a previous document may have no master document.
		/// </summary>
		public int? MasterDocumentOid { get; set; }

		public int Character { get; set; }

		public DateTime? IssueDate { get; set; }

		public DateTime? SaleDate { get; set; }

		public DateTime? MaturityDate { get; set; }

		public string Currency { get; set; }

		public decimal CurrencyRate { get; set; }

		public int PaymentRegistryOid { get; set; }

		public int PaymentFormOid { get; set; }

		public int Days { get; set; }

		public bool IsSmeProcedure { get; set; }
	}
}
