/*
 * Keeps one company record in memory behind a lock. SetInformations replaces the record as a
 * whole, and GetInformations returns what DeepClone produces from it.
 */
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Services
{
    /// <summary>
    /// Przechowuje dane firmy (nazwa, NIP, adres) ustawione przez SetInformations; GetInformations zwraca ich kopię.
    /// </summary>
    public class CompanyInformationProvider : ICompanyInformationProvider
    {
        private readonly object _lock = new object();
        private CompanyInformation _companyInformation;

        public CompanyInformation GetInformations()
        {
            lock (_lock)
            {
                // The record is null until SetInformations is first called, so earlier reads
                // return null. Cloning runs under the same lock as replacement.
                return _companyInformation?.DeepClone();
            }
        }

        public void SetInformations(string name, string NIP, string street, string houseNo, string apartmentNo, string city, string postCode)
        {
            lock (_lock)
            {
                _companyInformation = new CompanyInformation(name, NIP, street, houseNo, apartmentNo, city, postCode);
            }
        }
    }
}
