/*
 * Exception for when the current user has no KSeF certificate; SwaggerDescription holds Polish
 * text describing that case.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Exceptions
{
	public class KsefCertificateNotFoundException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy nie znaleziono certyfikatu KSeF dla aktualnie zalogowanego użytkownika.";

		public KsefCertificateNotFoundException() : base($"Nie znaleziono certyfikatu KSeF dla aktualnie zalogowanego użytkownika.")
		{
		}
	}
}
