/*
 * Flat read model for one product in a list: identity, active flag, units of measure, type, VAT
 * rate as a string, barcode, CN and PKWiU codes, and fiscal name. Derived models add sync,
 * dimension and sale price data.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductListElementModel : IReadModel
    {
        public int Oid { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        public string UM { get; set; }

        public string DefaultUM { get; set; }

        public int Type { get; set; }

        public string VatRate { get; set; }

        public string Barcode { get; set; }

        public string CN { get; set; }

        public string PKWiU { get; set; }

        public string FiscalName { get; set; }
    }
}
