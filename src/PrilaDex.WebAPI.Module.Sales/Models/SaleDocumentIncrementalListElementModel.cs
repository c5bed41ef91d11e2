/*
 * List row that adds a modification time and kind to the base sale document list element for
 * incremental listing.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentIncrementalListElementModel : SaleDocumentListElementModel
	{
		public DateTime ModifiedAt { get; set; }

		public int ModifyKind { get; set; }
	}
}
