/*
 * Exception for a requested sale document that is in the buffer. The constructor chosen decides
 * whether the id, the number, both or neither appear in the message.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class SaleDocumentInBufferException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy żądany dokument sprzedaży znajduje się w buforze.";

		public SaleDocumentInBufferException() :
			base("Żądany dokument sprzedaży znajduje się w buforze.")
		{
		}

		/// <summary>
		/// A null int? value still selects this overload and prints as empty brackets.
		/// </summary>
		public SaleDocumentInBufferException(int? id)
			: base($"Żądany dokument sprzedaży o id: [{id}] znajduje się w buforze.")
		{
		}

		public SaleDocumentInBufferException(string number)
			: base($"Żądany dokument sprzedaży o numerze: [{number}] znajduje się w buforze.")
		{
		}

		public SaleDocumentInBufferException(int? id, string number)
			: base($"Żądany dokument sprzedaży o id: [{id}] i numerze: [{number}] znajduje się w buforze.")
		{
		}
	}
}
