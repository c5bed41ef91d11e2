/*
 * Exception for a requested issued sale document that was not found. Its four constructors put no
 * key, the id, the number, or both into the message.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class IssuedSaleDocumentNotFoundException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu sprzedaży.";

		public IssuedSaleDocumentNotFoundException() :
			base("Nie odnaleziono żądanego wystawionego dokumentu sprzedaży.")
		{
		}

		/// <summary>
		/// A null id is written as nothing by interpolation, so the message then shows empty
		/// brackets.
		/// </summary>
		public IssuedSaleDocumentNotFoundException(int? id)
			: base($"Nie odnaleziono żądanego wystawionego dokumentu sprzedaży o id: [{id}].")
		{
		}

		public IssuedSaleDocumentNotFoundException(string number)
			: base($"Nie odnaleziono żądanego wystawionego dokumentu sprzedaży o numerze: [{number}].")
		{
		}

		public IssuedSaleDocumentNotFoundException(int? id, string number)
			: base($"Nie odnaleziono żądanego wystawionego dokumentu sprzedaży o id: [{id}] i numerze: [{number}].")
		{
		}
	}
}
