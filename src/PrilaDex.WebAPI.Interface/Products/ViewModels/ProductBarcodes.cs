/*
 * A product's Id and Code with its ProductBarcode entries, null until assigned.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Kody kreskowe towaru.
    /// </summary>
    public class ProductBarcodes
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public List<ProductBarcode> Barcodes { get; set; }
    }
}
