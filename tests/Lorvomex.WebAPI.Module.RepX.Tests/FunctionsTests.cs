/*
 * Calls the module's report functions the way layouts do, by name through the process-wide
 * CustomFunctions registry that the fixture fills when it calls the module's Configure. Before
 * each test the constructor loads the fake rows those functions read: procedure answers, table and
 * view reads, and the EF query against "[DepartmentView] AS". Every expected value in the
 * assertions follows from those rows or from pure formatting.
 */
using System;
using System.Linq;
using DevExpress.XtraReports.Expressions;
using Xunit;

namespace Lorvomex.WebAPI.Module.RepX.Tests
{
    /// <summary>The module's report functions as layouts call them (through the process-wide registry the module fills).</summary>
    [Collection(RepXFixture.Collection)]
    public class FunctionsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these answers are reset before every test.
        /// The Db is shared by the whole collection, so these keys replace answers that another
        /// class set for the same keys, and that class's other keys stay in place.
        /// </summary>
        public FunctionsTests(RepXFixture fixture)
        {
            var db = fixture.Db;
            // Only the dictionary code "Kraje" gives rows. The casts expect the parameter to be
            // present and to be a string.
            db.Rows["essp_WS_RepX_RetrieveDictionaryElements"] = p => (string)p["DictionaryCode"] != "Kraje" ? new System.Collections.Generic.IDictionary<string, object>[0] : new[]
            {
                FakeDatabase.ToDictionary(RepXFixture.Row(("Id", 1), ("Shortcut", "PL"), ("Title", "Polska"), ("IsActive", true))),
                FakeDatabase.ToDictionary(RepXFixture.Row(("Id", 2), ("Shortcut", "DE"), ("Title", "Niemcy"), ("IsActive", true)))
            };
            // Set ignores the parameters, so every payment-form query gets this one row, whatever
            // id it asks for.
            db.Set("hm.PaymentForm", RepXFixture.Row(("Id", 3), ("Name", "przelew 14 dni"), ("Active", 1), ("Days", 14)));
            // Two registers that differ in Code, Name and Type. The assertions after the VAT
            // comment expect rate 23 to map to SPK and rate 50 to SNP.
            db.Set("hm.SaleVatRegisterView", RepXFixture.Row(("Id", 1), ("Code", "SPK"), ("Name", "Sprzedaż krajowa"), ("Flag", (short)128), ("Type", 181)),
                RepXFixture.Row(("Id", 2), ("Code", "SNP"), ("Name", "Sprzedaż NP"), ("Flag", (short)128), ("Type", 0)));
            // The two rates differ by the extra 512 bit in Flag and by Value.
            db.Set("hm.VatRate", RepXFixture.Row(("Id", 23), ("Name", "23%"), ("Flag", (short)128), ("Value", 23d)),
                RepXFixture.Row(("Id", 50), ("Name", "np"), ("Flag", (short)(128 | 512)), ("Value", 0d)));
            // Answers only the three exact strings below, and only for localisation "EN"; any
            // other text or language gets no row.
            db.Rows["essp_WS_RepX_RetrieveTranslations"] = p => new[] { ("Faktura", "Invoice"), ("kopia", "copy"), ("Polska", "Poland") }
                .Where(t => t.Item1 == (string)p["OriginalValue"] && (string)p["Localization"] == "EN")
                .Select(t => FakeDatabase.ToDictionary(RepXFixture.Row(("Id", 1), ("OriginalValue", t.Item1), ("Localization", "EN"), ("TranslatedValue", t.Item2))));
            // The single company row that the company-data and company-address functions read.
            db.Set("essp_WS_RepX_RetrieveCompanyData", RepXFixture.Row(("Name", "Lorvomex Sp. z o.o."), ("Nip", "1111111111"), ("Street", "Polna"), ("HouseNo", "1"),
                ("ApartmentNo", "2"), ("PostalCode", "00-001"), ("City", "Warszawa"), ("Country", "Polska"), ("BDO", "000012345")));
            // Matches the EF query against the department view. EF passes the id as "__id_0", and
            // only department 5 gives a row.
            db.Rows["[DepartmentView] AS"] = p => (int)p["__id_0"] != 5 ? new System.Collections.Generic.IDictionary<string, object>[0] : new[]
            {
                FakeDatabase.ToDictionary(RepXFixture.Row(("Id", 5), ("Name", "Oddział Kraków"), ("DepartmentCity", "Kraków"), ("Street", "Długa"), ("HouseNo", "7"),
                    ("PostalCode", "30-001"), ("UseInDocumentReportsAsReceiver", true)))
            };
        }

        /// <summary>
        /// Looks the function up by name and passes the operands in the order a layout would.
        /// </summary>
        private static object Call(string name, params object[] operands) => CustomFunctions.GetCustomFunction(name).Evaluate(operands);

        [Fact]
        public void Pure_formatting_functions()
        {
            Assert.Contains("dwanaście", (string)Call("AmountToWords", 12.5m));
            // Here the operands are a double amount, a currency code and a true flag; the
            // lowercase check allows for the casing of the English words.
            Assert.Contains("twelve eur 50/100", ((string)Call("AmountToWords", 12.5, "EUR", true)).ToLowerInvariant());
            // Postal code and city, when given, come first and are followed by a comma. Without
            // them only the street part is returned, as the next line shows.
            Assert.Equal("00-001 Warszawa, Polna 1 / 2", Call("GetFormattedAddress", "Polna", "1", "2", "00-001", "Warszawa"));
            Assert.Equal("Polna 1 / 2", Call("GetFormattedAddress", "Polna", "1", "2"));
            // The "P:" prefix is removed from the number; with true as the second operand the
            // function returns the kind of number instead.
            Assert.Equal("80010112345", Call("GetContractorIdentificationNumber", "P:80010112345"));
            Assert.Equal("PESEL", Call("GetContractorIdentificationNumber", "P:80010112345", true));
            Assert.Equal("REGON", Call("GetContractorIdentificationNumber", "R:123456785", true));
            // A number without a prefix is reported as a NIP.
            Assert.Equal("NIP", Call("GetContractorIdentificationNumber", "1111111111", true));
            // Grouping with a country prefix: the 2 letters and 2 check digits form the first
            // group, then groups of 4 follow. Without the letters, as in the next line, the 2
            // digits lead.
            Assert.Equal("PL61 1090 1014 0000 0712 1981 2874", Call("GetFormattedBankAccountNumber", "PL61109010140000071219812874"));
            Assert.Equal("61 1090 1014 0000 0712 1981 2874", Call("GetFormattedBankAccountNumber", "61109010140000071219812874"));
        }

        [Fact]
        public void Dictionary_values_and_translations_come_from_the_database()
        {
            Assert.Equal("Niemcy", Call("GetDictionaryValue", 2, "Kraje", "Title"));
            // The id may be given as a string. With no field named, the result is the Shortcut
            // ("PL").
            Assert.Equal("PL", Call("GetDictionaryValue", "1", "Kraje"));
            // An unknown id gives a message text, not an exception.
            Assert.Equal("Nie znaleziono elementu o identyfikatorze 9", Call("GetDictionaryValue", 9, "Kraje"));
            // The field "Title" resolves to the Name column of the payment-form row.
            Assert.Equal("przelew 14 dni", Call("GetTradeDictionaryValue", 3, "PaymentForms", "Title"));
            // VAT registers with their rates: NP rates belong to the NP register, the others to the other registers
            Assert.Equal("SPK", Call("GetTradeDictionaryValue", 23, "VatRegistersWithRates", "Shortcut", "DictionaryId"));
            // Rate 50, which has the 512 bit set, resolves to the NP register.
            Assert.Equal("SNP", Call("GetTradeDictionaryValue", 50, "VatRegistersWithRates", "Shortcut", "DictionaryId"));
            // With the flag, the known words are translated and "VAT", which has no row, stays as
            // it is.
            Assert.Equal("Invoice VAT: copy", Call("TranslateText", "Faktura VAT: kopia", "EN", true));
            // Without the flag the text is returned unchanged.
            Assert.Equal("Faktura VAT: kopia", Call("TranslateText", "Faktura VAT: kopia", "EN"));
        }

        [Fact]
        public void Company_data_with_a_department_as_receiver()
        {
            // Department 5 exists and acts as receiver, so its Name replaces the company's.
            Assert.Equal("Oddział Kraków", Call("GetCompanyDataForDocument", "Name", "2026-02-01", 5));
            // The department row has no Nip, so the company's Nip is used.
            Assert.Equal("1111111111", Call("GetCompanyDataForDocument", "Nip", "2026-02-01", 5));
            // Department 6 gives no row, so the company's own Name is used.
            Assert.Equal("Lorvomex Sp. z o.o.", Call("GetCompanyDataForDocument", "Name", "2026-02-01", 6));
            // An unknown field name gives a message text, not an exception.
            Assert.Equal("Nieprawidłowa nazwa pola: 'Foo'.", Call("GetCompanyDataForDocument", "Foo", "2026-02-01", 5));
            // the omitted part is cleared on the company data read (the property is looked up on CompanyData itself)
            Assert.Equal("00-001 Warszawa, Poland", Call("GetCompanyAddressForDocument", "2026-02-01", 0, "EN", "Street", "HouseNo", "ApartmentNo"));
            // With an empty localisation nothing is translated, and the country "Polska" stays.
            Assert.Equal("00-001 Warszawa, Polna 1 / 2, Polska", Call("GetCompanyAddressForDocument", "2026-02-01", 0, ""));
        }
    }
}
