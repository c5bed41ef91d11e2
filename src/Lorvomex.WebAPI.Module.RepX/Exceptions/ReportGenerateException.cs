/*
 * Wraps an exception raised while generating a printout as the inner exception, under a fixed
 * Polish message.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Exceptions
{
	public class ReportGenerateException : Exception
	{
		public const string SwaggerDescription = "Wystąpił błąd podczas generowania wydruku.";

		public ReportGenerateException(Exception exception) : base("Wystąpił błąd podczas generowania wydruku", exception)
		{
		}
	}
}
