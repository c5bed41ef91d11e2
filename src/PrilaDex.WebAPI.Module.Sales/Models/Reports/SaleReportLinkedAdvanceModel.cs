/*
 * Read model for an advance linked to a sale in reports, giving its Oid, code, date, number and
 * value.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models.Reports
{
	public class SaleReportLinkedAdvanceModel : IReadModel
	{
		public int Oid { get; set; }
		public string Code { get; set; }
		public DateTime Date { get; set; }
		public int No { get; set; }
		public decimal Value { get; set; }
	}
}
