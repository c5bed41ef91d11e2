/*
 * Exception for a RepX report definition stored in an unsupported location; the message includes
 * the definition ID and names enumRepXPrintLocation.Server as the supported one.
 */
using System;
using PrilaDex.WebAPI.Interface.Enums;

namespace Lorvomex.WebAPI.Module.RepX.Exceptions
{
	public class ReportDefinitionLocationNotSupportedException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.";

		public ReportDefinitionLocationNotSupportedException(int id) : base($"Definicja raportu RepX o id: [{id}] jest w niewspieranej lokalizacji. Wspierana lokalizacja to: [{enumRepXPrintLocation.Server}].")
		{
		}
	}
}
