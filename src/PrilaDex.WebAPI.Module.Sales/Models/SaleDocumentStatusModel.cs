/*
 * Read model for the status of a sale document, with buffer as a bool and the payment, warehouse,
 * RDF, manual and overall statuses as ints.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentStatusModel : IReadModel
	{
		public int Oid { get; set; }

		public string DocumentNumber { get; set; }

		public bool Buffer { get; set; }

		public int PaymentSettled { get; set; }

		public int WarehouseSettled { get; set; }

		public int RDFStatus { get; set; }

		public int ManualSettled { get; set; }

		public int DocumentStatus { get; set; }
	}
}
