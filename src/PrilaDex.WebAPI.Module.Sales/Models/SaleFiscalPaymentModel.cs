/*
 * Read model for one payment of a fiscal sale, giving its value in PLN and the type of its payment
 * registry.
 */
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleFiscalPaymentModel : IReadModel
	{
		public int Oid { get; set; }
		public decimal ValuePLN { get; set; }
		public enumPaymentRegistryType RegistryType { get; set; }
	}
}
