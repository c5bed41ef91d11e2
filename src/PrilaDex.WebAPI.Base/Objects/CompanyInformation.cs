using System;

namespace PrilaDex.WebAPI.Base.Objects
{
    [Serializable]
    public class CompanyInformation
    {
        /// <summary>
        /// Address is stored only as one built string, e.g. "00-001 City, Street 5/3"; a null or
        /// empty apartmentNo drops the "/" part.
        /// </summary>
        public CompanyInformation(string name, string nip, string street, string houseNo, string apartmentNo, string city, string postCode)
        {
            Name = name;
            NIP = nip;
            if (!string.IsNullOrEmpty(apartmentNo))
            {
                Address = string.Format("{0} {1}, {2} {3}/{4}", postCode, city, street, houseNo, apartmentNo);
            }
            else
            {
                Address = string.Format("{0} {1}, {2} {3}", postCode, city, street, houseNo);
            }
        }

        public string Name { get; private set; }
        public string NIP { get; private set; }
        public string Address { get; private set; }

        /// <summary>
        /// Metoda klonuje obiekt wraz ze wszystkimi polami.
        /// </summary>
        /// <returns>Obiekt typu CompanyInformation</returns>
        public CompanyInformation DeepClone()
        {
            // Wszystkie pola są niezmiennymi łańcuchami, więc kopia pól jest kopią pełną
            return (CompanyInformation)MemberwiseClone();
        }
    }
}
