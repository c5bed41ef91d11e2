/*
 * Name, NIP and address parts as separate strings, with CountryId as a nullable int that may be
 * left unset.
 */
namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Dane adresowe kontrahenta na dokumencie
    /// </summary>
    public class DocumentAddress
    {
        public string Name { get; set; }
        public string NIP { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string Street { get; set; }
        public string HouseNo { get; set; }
        public string ApartmentNo { get; set; }
        public int? CountryId { get; set; }
    }
}
