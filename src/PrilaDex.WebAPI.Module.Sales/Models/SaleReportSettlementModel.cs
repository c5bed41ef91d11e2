/*
 * Holds one settlement entry for a sale document report: the fields of DocumentSettlement plus Oid
 * and DocumentOid. IssueDate and MaturityDate are non-nullable here, unlike the dates of
 * SaleReportModel.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	/// <summary>
    /// Model SaleReportSettlement (Document)
    /// </summary>
	public class SaleReportSettlementModel:IReadModel
	{
		public int Oid { get; set; }
		public int DocumentOid{ get; set; }
		public string DocumentNumber { get; set; }
		public DateTime IssueDate { get; set; }
		public DateTime MaturityDate { get; set; }
		public int DaysAfter { get; set; }
		public string Currency { get; set; }
		public decimal TotalValue { get; set; }
		public decimal LeftToPay { get; set; }
	}
}
