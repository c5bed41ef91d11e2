/*
 * Exception for a fiscal VAT rate problem with a message supplied by the caller.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
	public class SaleDocumentFiscalVatRateException : Exception
	{
		public SaleDocumentFiscalVatRateException(string message) : base(message) { }
	}
}
