/*
 * Adds a modification time and kind to the product list element for incremental listings.
 */
using System;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductIncrementalListElementModel : ProductListElementModel
    {
        public DateTime ModifiedAt { get; set; }

        public int ModifyKind { get; set; }
    }
}
