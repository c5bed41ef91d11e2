/*
 * Holds the name, address parts, NIP and country of a one-off contractor, referenced from
 * DocumentIssueContractor.Data; all fields are plain strings with no checks or defaults here.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue
{
    /// <summary>
    /// Dane kontrahenta jednorazowego
    /// </summary>
    public class DocumentIssueContractorData
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string HouseNo { get; set; }
        public string ApartmentNo { get; set; }
        public string NIP { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
