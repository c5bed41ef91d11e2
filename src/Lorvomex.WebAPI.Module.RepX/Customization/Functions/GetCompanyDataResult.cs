/*
 * Holds company data fields as strings plus two composed read-only values. Its public property
 * names also serve as the field names that the company data report functions accept.
 */
using System;
using System.Xml.Serialization;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    [Serializable]
    public class GetCompanyDataResult
    {
        public string Name { get; set; }
        public string Nip { get; set; }
        public string Street { get; set; }
        public string HouseNo { get; set; }
        public string ApartmentNo { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string Country { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WWW { get; set; }
        public string AccountNo { get; set; }
        public string BankName { get; set; }
        public string BDO { get; set; }
        public string Error { get; set; }

        [XmlIgnore]
        public string Telephones
        {
            // Joins both numbers with a comma when both are set, otherwise returns whichever one
            // is set, or an empty string.
            get
            {
                if (!string.IsNullOrEmpty(Telephone1) && !string.IsNullOrEmpty(Telephone2))
                    return Telephone1 + ", " + Telephone2;
                if (!string.IsNullOrEmpty(Telephone1))
                    return Telephone1;
                if (!string.IsNullOrEmpty(Telephone2))
                    return Telephone2;
                return string.Empty;
            }
        }

        [XmlIgnore]
        public string Address
        {
            get
            {
                // Example: PostalCode "12-345", City "Town", Street "Main", HouseNo "5" and
                // ApartmentNo "2" give "12-345 Town, Main 5 / 2".
                string result = PostalCode + " " + City;
                string street = Street;
                // The apartment number is added only after a house number; without a house number
                // it is dropped.
                if (!string.IsNullOrWhiteSpace(HouseNo))
                {
                    street = street + " " + HouseNo;
                    if (!string.IsNullOrWhiteSpace(ApartmentNo))
                    {
                        street = street + " / " + ApartmentNo;
                    }
                }

                if (!string.IsNullOrWhiteSpace(result) && !string.IsNullOrWhiteSpace(street))
                {
                    result = result + ", " + street;
                }
                else
                {
                    // When either half is blank, the other half is returned alone. With no postal
                    // code and no city, the first half is just a space, so the street is used.
                    result = !string.IsNullOrWhiteSpace(result) ? result : street;
                }

                // Trim removes the stray space left when only one of postal code and city is
                // present.
                return result?.Trim();
            }
        }
    }
}
