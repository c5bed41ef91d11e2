/*
 * Exception for a RepX report definition ID that cannot be found; the ID appears in the Polish
 * message.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Exceptions
{
	public class ReportDefinitionNotFoundException : Exception
	{
		public const string SwaggerDescription = "Nie odnaleziono żądanej definicji raportu RepX.";

		public ReportDefinitionNotFoundException(int id) : base($"Nie odnaleziono żądanej definicji raportu RepX o id: [{id}].")
		{
		}
	}
}
