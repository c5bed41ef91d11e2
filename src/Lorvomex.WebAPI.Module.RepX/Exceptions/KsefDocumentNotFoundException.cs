/*
 * Internal exception carrying a document ID that is missing or not a structured invoice; the ID
 * appears in the Polish message.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Exceptions
{
	internal class KsefDocumentNotFoundException : Exception
	{
		public const string SwaggerDescription = "W przypadku gdy dokument o podanym identyfikatorze nie istnieje lub nie jest fakturą ustrukturyzowaną.";

		public KsefDocumentNotFoundException(int documentId) : base($"Dokument o identyfikatorze [{documentId}] nie istnieje, lub nie jest fakturą ustrukturyzowaną.")
		{
		}
	}
}
