/*
 * Exception for a sale document type code that is not found as a sale document character; the
 * constructor puts the given code in square brackets in the message.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class InvalidSaleDocumentTypeCodeException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy podany typ dokumentu sprzedaży nie został odnaleziony jako charakter dokumentu sprzedaży";

		public InvalidSaleDocumentTypeCodeException(string saleDocumentTypCode)
			: base($"Podany typ [{saleDocumentTypCode}] dokumentu sprzedaży nie został odnaleziony jako charakter dokumentu sprzedaży.")
		{
		}
	}
}
