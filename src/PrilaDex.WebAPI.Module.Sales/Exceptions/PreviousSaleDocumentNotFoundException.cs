/*
 * Exception for a corrected sale document that could not be found. Its overloads add the id, the
 * number, both or neither to the message.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class PreviousSaleDocumentNotFoundException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy nie odnaleziono korygowanego dokumentu sprzedaży.";

		public PreviousSaleDocumentNotFoundException() :
			base("Nie odnaleziono korygowanego dokumentu sprzedaży.")
		{
		}

		/// <summary>
		/// With a null id the message shows empty brackets, because interpolation writes null as
		/// nothing.
		/// </summary>
		public PreviousSaleDocumentNotFoundException(int? id)
			: base($"Nie odnaleziono korygowanego dokumentu sprzedaży o id: [{id}].")
		{
		}

		public PreviousSaleDocumentNotFoundException(string number)
			: base($"Nie odnaleziono korygowanego dokumentu sprzedaży o numerze: [{number}].")
		{
		}

		public PreviousSaleDocumentNotFoundException(int? id, string number)
			: base($"Nie odnaleziono korygowanego dokumentu sprzedaży o id: [{id}] i numerze: [{number}].")
		{
		}
	}
}
