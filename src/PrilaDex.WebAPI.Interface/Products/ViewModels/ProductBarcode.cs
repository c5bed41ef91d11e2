/*
 * One barcode tied to a unit of measurement, with a copy constructor for duplicating entries.
 */
using System;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Kod kreskowy jednostki miary towaru.
    /// </summary>
    public class ProductBarcode
    {
        public string UnitName { get; set; }
        public string Barcode { get; set; }
        public string UnitOfMeasurement { get; set; }
        public Guid? UnitOfMeasurementGuid { get; set; }
        public bool? SendToKSeF { get; set; }
        public ProductBarcode() { }

        /// <summary>
        /// Copies all five properties, and with null leaves them all null. All five are strings or
        /// nullable value types, so the copy shares no mutable state with the source.
        /// </summary>
        public ProductBarcode(ProductBarcode other)
        {
            if (other == null)
                return;
            UnitName = other.UnitName;
            Barcode = other.Barcode;
            UnitOfMeasurement = other.UnitOfMeasurement;
            UnitOfMeasurementGuid = other.UnitOfMeasurementGuid;
            SendToKSeF = other.SendToKSeF;
        }
    }
}
