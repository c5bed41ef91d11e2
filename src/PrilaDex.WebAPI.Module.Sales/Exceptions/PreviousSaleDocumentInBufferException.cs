/*
 * Exception for a corrected sale document that is still in the buffer. The constructor chosen
 * decides whether the message names the id, the number, both or neither.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class PreviousSaleDocumentInBufferException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy korygowany dokument sprzedaży jest w buforze.";

		public PreviousSaleDocumentInBufferException() :
			base("Korygowany dokument sprzedaży jest w buforze.")
		{
		}

		public PreviousSaleDocumentInBufferException(int? id)
			: base($"Korygowany dokument sprzedaży o id: [{id}] jest w buforze.")
		{
		}

		public PreviousSaleDocumentInBufferException(string number)
			: base($"Korygowany dokument sprzedaży o numerze: [{number}] jest w buforze.")
		{
		}

		/// <summary>
		/// A null id or number is written as empty text inside its brackets.
		/// </summary>
		public PreviousSaleDocumentInBufferException(int? id, string number)
			: base($"Korygowany dokument sprzedaży o id: [{id}] i numerze: [{number}] jest w buforze.")
		{
		}
	}
}
