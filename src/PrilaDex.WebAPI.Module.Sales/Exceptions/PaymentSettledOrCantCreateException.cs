/*
 * Exception with one fixed message for when a payment document cannot be created for a sale
 * document, possibly because it is already fully settled.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class PaymentSettledOrCantCreateException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy nie uda się utworzyć dokumenty płatności do dokumentu sprzedaży.";

		public PaymentSettledOrCantCreateException() :
			base("Nie udało się utworzyć dokumentu płatności do dokumentu sprzedaży. Możliwe, że dokument jest już w pełni rozliczony.")
		{
		}
	}
}
