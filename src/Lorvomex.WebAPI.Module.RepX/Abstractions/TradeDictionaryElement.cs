using System;

namespace Lorvomex.WebAPI.Module.RepX.Abstractions
{
    /// <summary>
    /// Element słownika handel.
    /// </summary>
    public class TradeDictionaryElement : DictionaryElement
    {
        /// <summary>
        /// The base constructor runs first, so these -1 values replace the base Id of 0.
        /// </summary>
        public TradeDictionaryElement()
        {
            Id = -1;
            RegistryType = -1;
        }
        /// <summary>
        /// Typ rejestru
        /// </summary>
        public int RegistryType { get; set; }

        /// <summary>
        /// Id formy płatności
        /// </summary>
        public int? PaymentFormId { get; set; }

        /// <summary>
        /// Czy jest rejestrem VAT
        /// </summary>
        public bool IsVatRegister { get; set; }

        /// <summary>
        /// Id klienta
        /// </summary>
        public int Client { get; set; }

        /// <summary>
        /// Id rodzaju dokumentu
        /// </summary>
        public int DocumentTypeId { get; set; }

        /// <summary>
        /// Skrót typu dokumentu
        /// </summary>
        public string DocumentTypeShortcut { get; set; }

        /// <summary>
        /// Rodzaj sprzedaży
        /// </summary>
        public int SaleKindId { get; set; }

        /// <summary>
        /// Dni
        /// </summary>
        public int Days { get; set; }

        /// <summary>
        /// Id waluty
        /// </summary>
        public int CurrencyId { get; set; }

        /// <summary>
        /// Data kursu
        /// </summary>
        public DateTime? CurrencyDate { get; set; }

        /// <summary>
        /// Kurs
        /// </summary>
        public double CurrencyValue { get; set; }

        /// <summary>
        /// Do daty
        /// </summary>
        public DateTime? DateTo { get; set; }

        /// <summary>
        /// od daty
        /// </summary>
        public DateTime? DateFrom { get; set; }

        /// <summary>
        /// Zawiera tytuł wraz z liczbą dni
        /// </summary>
        public string TitleDays
        {
            // Built from Title and Days, e.g. Title "Przelew" and Days 14 give "Przelew, 14 dni".
            // An empty Title gives an empty string.
            get { return Title != "" ? Title + ", " + Days + " dni" : ""; }
            // Assigned values are discarded, and reads always recompute the text from Title and
            // Days.
            set {; }
        }

        /// <summary>
        /// Użytkownik ma dostęp do elementu
        /// </summary>
        public bool UserHasAccess { get; set; }

        /// <summary>
        /// adres Pełny
        /// </summary>
        public string FullAddress { get; set; }

        /// <summary>
        /// Skrót kraju
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Miasto
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Czy nie podlega
        /// </summary>
        public bool IsNp { get; set; }

        /// <summary>
        /// Czy jest zerowa
        /// </summary>
        public bool IsZero { get; set; }

        /// <summary>
        /// Numer użytkownika
        /// </summary>
        public string UserOrdinalNumber { get; set; }

        /// <summary>
        /// Kod PKWiU
        /// </summary>
        public string CodePKWiU { get; set; }

        /// <summary>
        /// Stawka VAT
        /// </summary>
        public string VATRate { get; set; }

        /// <summary>
        /// Kwota do rozliczenia
        /// </summary>
        public decimal AmountToSettle { get; set; }

        /// <summary>
        /// Czy jest zwolnione
        /// </summary>
        public bool? IsRelease { get; set; }

        /// <summary>
        /// Id produktu
        /// </summary>
        public int? ProductId { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Wartość
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Ilość
        /// </summary>
        public double Quantity { get; set; }

        /// <summary>
        /// Jednostka miary
        /// </summary>
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Id kontrahenta
        /// </summary>
        public int ContractorId { get; set; }

        /// <summary>
        /// Kod województwa
        /// </summary>
        public string ProvinceCode { get; set; }

        /// <summary>
        /// Kod powiatu
        /// </summary>
        public string DistrictCode { get; set; }

        /// <summary>
        /// Kod gminy
        /// </summary>
        public string CommuneCode { get; set; }

        /// <summary>
        /// Typ gminy
        /// </summary>
        public string CommuneKind { get; set; }

        /// <summary>
        /// Kod GUS
        /// </summary>
        public string GUSCode { get; set; }
    }
}
