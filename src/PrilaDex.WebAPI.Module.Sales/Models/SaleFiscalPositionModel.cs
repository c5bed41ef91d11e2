/*
 * Read model for a sale position in fiscal form. It carries the product code, name and fiscal
 * name, both the product and the position VAT rate Oids, the print code-or-name choice, price,
 * unit and quantity.
 */
using PrilaDex.WebAPI.DAL;


namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleFiscalPositionModel : IReadModel
	{
		public int Oid { get; set; }
		public string ProductCode { get; set; }
		public string ProductName { get; set; }
		public string FiscalName { get; set; }
		public int ProductVatRateOid { get; set; }
		public int PositionVatRateOid { get; set; }
		public enumPrintCodeOrName PrintCodeOrName { get; set; }
		public decimal Price { get; set; }
		public string UnitOfMeasurement { get; set; }
		public decimal Quantity { get; set; }
	}
}
