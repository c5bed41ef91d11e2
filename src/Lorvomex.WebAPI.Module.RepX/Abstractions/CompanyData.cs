using System;

namespace Lorvomex.WebAPI.Module.RepX.Abstractions
{
    /// <summary>
    /// Company header data for printouts. Telephones and Address are computed on every read and are
    /// never stored.
    /// </summary>
    public class CompanyData
    {
        /// <summary>
        /// Nazwa firmy
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Numer Identyfikacji Podatkowej
        /// </summary>
        public string Nip { get; set; }

        /// <summary>
        /// Nazwa ulicy
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// Numer budynku
        /// </summary>
        public string HouseNo { get; set; }

        /// <summary>
        /// Numer lokalu
        /// </summary>
        public string ApartmentNo { get; set; }

        /// <summary>
        /// Kod pocztowy
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Siedziba miasta
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Województwo
        /// </summary>
        public string Province { get; set; }

        /// <summary>
        /// Nazwa kraju
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Numer telefonu 1
        /// </summary>
        public string Telephone1 { get; set; }

        /// <summary>
        /// Numer telefonu 2
        /// </summary>
        public string Telephone2 { get; set; }

        /// <summary>
        /// Numer faxu
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Adres e-mail
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Strona WWW
        /// </summary>
        public string WWW { get; set; }

        /// <summary>
        /// Numer konta bankowego firmy
        /// </summary>
        public string AccountNo { get; set; }

        /// <summary>
        /// Nazwa banku
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// Numer rejestru BDO
        /// </summary>
        public string BDO { get; set; }

        /// <summary>
        /// Numery telefonów firmy.
        /// </summary>
        public string Telephones
        {
            get
            {
                // An empty string counts as missing here, but whitespace does not. For example,
                // "22 111" and "22 222" give "22 111, 22 222". If only one number is set, it is
                // returned alone. If neither is set, the result is an empty string, never null.
                if (!string.IsNullOrEmpty(this.Telephone1) && !string.IsNullOrEmpty(this.Telephone2))
                {
                    return this.Telephone1 + ", " + this.Telephone2;
                }
                else if (!string.IsNullOrEmpty(this.Telephone1))
                {
                    return this.Telephone1;
                }
                else if (!string.IsNullOrEmpty(this.Telephone2))
                {
                    return this.Telephone2;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Adres podmiotu w formacie: kod pocztowy miejscowość, ulica budynek / lokal
        /// </summary>
        public string Address
        {
            get
            {
                // Concatenating null gives an empty string, so with no postal code and no city
                // this is " ". The whitespace checks below treat that as blank.
                string result = this.PostalCode + " " + this.City;
                string street = this.Street;
                // The apartment number is appended only after a house number, e.g. "Polna 5 / 2".
                // An apartment number without a house number is dropped.
                if (!string.IsNullOrWhiteSpace(this.HouseNo))
                {
                    street += " " + this.HouseNo;
                    if (!string.IsNullOrWhiteSpace(this.ApartmentNo))
                    {
                        street += " / " + this.ApartmentNo;
                    }
                }

                // The comma is added only when both parts have text, e.g. "00-001 Warszawa, Polna
                // 5 / 2".
                if (!string.IsNullOrWhiteSpace(result) && !string.IsNullOrWhiteSpace(street))
                {
                    result += ", " + street;
                }
                else
                {
                    // With a blank postal code and city, the street part is used alone. It can be
                    // null when Street is null, so Address may return null. Trim removes the space
                    // left by a missing postal code or city.
                    result = string.IsNullOrWhiteSpace(result) ? street : result;
                }

                return result?.Trim();
            }
        }
    }
}
