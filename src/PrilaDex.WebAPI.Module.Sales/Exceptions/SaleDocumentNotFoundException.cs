/*
 * Exception for a requested sale document that was not found. Its overloads name the id, the
 * number, both or neither in the message.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class SaleDocumentNotFoundException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży";

		/// <summary>
		/// A second fixed text for a lookup by id. Both texts are constants, so they can be used in
		/// attribute arguments.
		/// </summary>
		public const string DocumentNotFoundByIdSwaggerDescription = "Dokument o podanym ID nie został odnaleziony";

		public SaleDocumentNotFoundException() :
			base("Nie odnaleziono żądanego dokumentu sprzedaży.")
		{
		}

		public SaleDocumentNotFoundException(int? id)
			: base($"Nie odnaleziono żądanego dokumentu sprzedaży o id: [{id}].")
		{
		}

		public SaleDocumentNotFoundException(string number)
			: base($"Nie odnaleziono żądanego dokumentu sprzedaży o numerze: [{number}].")
		{
		}

		public SaleDocumentNotFoundException(int? id, string number)
			: base($"Nie odnaleziono żądanego dokumentu sprzedaży o id: [{id}] i numerze: [{number}].")
		{
		}
	}
}
