/*
 * Read model of the values a fiscal precondition can be judged on: buffer, active, canceled,
 * receipt number, character, price kind, document and type fiscal states, and payment settlement.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleFiscalPreconditionModel : IReadModel
	{
		public int Oid { get; set; }
		public bool Buffer { get; set; }
		public bool Active { get; set; }
		public int Canceled { get; set; }
		public int ReceiptNumber { get; set; }
		public int Character { get; set; }
		public int PriceKind { get; set; }
		public int DocumentFiscal { get; set; }
		public bool DocumentTypeFiscal { get; set; }
		public int PaymentSettled { get; set; }
	}
}
