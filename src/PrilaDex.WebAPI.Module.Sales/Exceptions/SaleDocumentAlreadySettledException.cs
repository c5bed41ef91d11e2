/*
 * Exception for a sale document that is already settled. It takes a non-nullable id, so there is
 * no overload without one.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class SaleDocumentAlreadySettledException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy dokument sprzedaży jest już rozliczony.";

		public SaleDocumentAlreadySettledException(int documentId) :
			base($"Dokument sprzedaży [{documentId}] jest już rozliczony.")
		{
		}
	}
}
