/*
 * Contract for reading the company's data as a CompanyInformation object and for setting its name,
 * NIP and address parts.
 */
using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    public interface ICompanyInformationProvider
    {
        CompanyInformation GetInformations();

        void SetInformations(
            string name,
            string NIP,
            string street,
            string houseNo,
            string apartmentNo,
            string city,
            string postCode);
    }
}
