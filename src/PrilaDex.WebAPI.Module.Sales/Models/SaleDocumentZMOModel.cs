/*
 * Read model for a ZMO document tied to a sale, with its number, nullable dates and non-nullable
 * buyer and recipient Oids.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentZMOModel : IReadModel
	{
		public int Oid { get; set; }

		public string DocumentNumber { get; set; }

		public DateTime? IssueDate { get; set; }

		public DateTime? SaleDate { get; set; }

		public int BuyerOid { get; set; }

		public int RecipientOid { get; set; }
	}
}
