/*
 * Extends the price list element with the modification time and kind returned by incremental sync.
 */
using System;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class PriceListIncrementalListElementModel : PriceListListElementModel
    {
        public DateTime ModifiedAt { get; set; }

        public int ModifyKind { get; set; }
    }
}
