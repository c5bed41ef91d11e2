/*
 * Exception for a failed fiscal precondition that carries whatever message the caller composes.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class SaleDocumentFiscalPreconditionFailedException : Exception
	{
		public SaleDocumentFiscalPreconditionFailedException(string message) : base(message) { }
	}
}
