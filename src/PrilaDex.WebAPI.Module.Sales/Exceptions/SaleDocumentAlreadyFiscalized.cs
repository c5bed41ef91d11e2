/*
 * Exception for a requested sale document that has already been fiscalized. The overload used
 * decides whether the message names the id, the number, both or neither.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class SaleDocumentAlreadyFiscalized : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy żądany dokument sprzedaży został już zafiskalizowany.";

		public SaleDocumentAlreadyFiscalized() :
			base("Żądany dokumentu sprzedaży został już zafiskalizowany.")
		{
		}

		public SaleDocumentAlreadyFiscalized(int? id)
			: base($"Żądany dokumentu sprzedaży o id: [{id}] został już zafiskalizowany.")
		{
		}

		public SaleDocumentAlreadyFiscalized(string number)
			: base($"Żądany dokumentu sprzedaży o numerze: [{number}] został już zafiskalizowany.")
		{
		}

		/// <summary>
		/// Both keys are shown when both are known; a null value leaves its brackets empty.
		/// </summary>
		public SaleDocumentAlreadyFiscalized(int? id, string number)
			: base($"Żądany dokumentu sprzedaży o id: [{id}] i numerze: [{number}] został już zafiskalizowany.")
		{
		}
	}
}
