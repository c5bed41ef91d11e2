/*
 * Holds one line of a sale document for reporting as plain properties with no logic and no table
 * attribute. Beside Quantity and UnitOfMeasurement it keeps RecordQuantity and
 * RecordUnitOfMeasurement, which DocumentPosition does not carry, and it stores VatRate as text
 * with a decimal VatRateValue alongside.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	/// <summary>
    /// Model SaleReportPosition (Document)
    /// </summary>
	public class SaleReportPositionModel:IReadModel
	{
		public int Oid { get; set; }
        public int No { get; set; }
		public int? ProductOid { get; set; }		
		public bool Compensation { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
		public decimal RecordQuantity { get; set; }
        public string UnitOfMeasurement { get; set; }
        public string RecordUnitOfMeasurement { get; set; }
        public decimal PriceValuePLN { get; set; }
        public decimal PriceValue { get; set; }
        public decimal NetValuePLN { get; set; }
        public decimal NetValue { get; set; }        
        public decimal VatValuePLN { get; set; }
        public decimal GrossValue { get; set; }
        public string VatRate { get; set; }
        public decimal VatRateValue { get; set; }
        public decimal BaseValue { get; set; }
	}
}
