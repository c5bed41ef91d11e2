/*
 * Holds the buyer block of a printed sale document as plain settable fields. Id is nullable like
 * SaleReportModel.BuyerOid, and FullAddress has no counterpart in that model; nothing here
 * composes it from the address parts.
 */
using PrilaDex.WebAPI.Module.Sales.Models;

namespace PrilaDex.WebAPI.Module.Sales.Reports.ViewModels
{
    public class DocumentBuyer
    {
        public int? Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string NIP { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string Street { get; set; }
        public string HouseNo { get; set; }
        public string ApartmentNo { get; set; }
        public string CountryCode { get; set; }
        public string FullAddress { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }
}
