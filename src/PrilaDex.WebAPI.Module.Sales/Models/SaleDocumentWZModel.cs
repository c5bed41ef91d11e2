/*
 * Read model for a WZ document tied to a sale, with its number, issue and operation dates and a
 * required recipient Oid.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentWZModel : IReadModel
	{
		public int Oid { get; set; }

		public string DocumentNumber { get; set; }

		public DateTime? IssueDate { get; set; }

		public DateTime? OperationDate { get; set; }

		public int RecipientOid { get; set; }
	}
}
