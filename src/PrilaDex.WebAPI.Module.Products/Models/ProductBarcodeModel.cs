/*
 * Read model of a product unit of measure with its barcode and Guid identifier; SendToKSeF is a
 * nullable bool, so it can be unset as well as true or false.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductBarcodeModel : IReadModel
    {
        public int Oid { get; set; }

        public string Code { get; set; }

        public string UnitName { get; set; }

        public string Barcode { get; set; }

        public Guid UnitGuid { get; set; }

        public string UnitOfMeasurement { get; set; }

        public bool? SendToKSeF { get; set; }
    }
}
