/*
 * Read model for a correction of a sale document. Its number and both dates are nullable, so a row
 * may lack them.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentCorrectionModel : IReadModel
	{
		public int Oid { get; set; }

		public int? No { get; set; }

		public string DocumentNumber { get; set; }

		public DateTime? IssueDate { get; set; }

		public DateTime? SaleDate { get; set; }
	}
}
