using Lorvomex.WebAPI.Module.RepX.Abstractions;
using Lorvomex.WebAPI.Module.RepX.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvomex.WebAPI.Module.RepX.Services;

/// <summary>
/// Resolves one value from a dictionary by reading element properties named by the caller through
/// reflection. Bad property names and missing ids are returned as message text in place of the
/// value rather than thrown, so callers cannot tell an error from a real value by type.
/// </summary>
public class DictionaryElementService : IDictionaryElementService
{
    /// <summary>
    /// Repositories are created only on first access to Value, so a call that uses only one kind of
    /// dictionary never constructs the other repository.
    /// </summary>
    private readonly Lazy<ITradeDictionaryElementRepository> tradeDictionaryElementRepository;
    private readonly Lazy<IDictionaryElementRepository> dictionaryElementRepository;
    private readonly Type tradeDictionaryElementType;
    private readonly Type dictionaryElementType;

    public DictionaryElementService(
        Lazy<ITradeDictionaryElementRepository> tradeDictionaryElementRepository, 
        Lazy<IDictionaryElementRepository> dictionaryElementRepository
    )
    {
        this.tradeDictionaryElementRepository = tradeDictionaryElementRepository;
        this.dictionaryElementRepository = dictionaryElementRepository;

        // Property lookups use these static types, not the runtime type of each element. A
        // property defined only on a subclass is therefore reported as a wrong name.
        tradeDictionaryElementType = typeof(TradeDictionaryElement);
        dictionaryElementType = typeof(DictionaryElement);
    }

    /// <summary>
    /// Zwraca element słownika handlu na podstawie kodu słownika i podanego id
    /// </summary>
    /// <param name="dictionaryCode">Kod słownika handlu</param>
    /// <param name="id">Id elementu słownika</param>
    /// <param name="idPropertyName">Nazwa pola Id</param>
    /// <param name="valuePropertyName">Nazwa pola wartości</param>
    /// <returns>Wartość elementu słownika handlu</returns>
    public string RetrieveTradeDictionaryElement(string dictionaryCode, string id, string idPropertyName, string valuePropertyName)
    {
        // An unknown dictionary code yields an empty sequence, so the caller gets the "not found"
        // message rather than an error about the code.
        var dictionary = RetrieveTradeDictionaryElements(dictionaryCode);
        // GetProperty matches public instance properties with a case-sensitive name, so "id" and
        // "Id" differ. A null name throws ArgumentNullException instead of producing the message
        // below.
        PropertyInfo idProperty = tradeDictionaryElementType.GetProperty(idPropertyName);
        if (idProperty == null)
        {
            return $"Błędna nazwa identyfikatora '{idPropertyName}'";
        }
        // The value property must belong to TradeDictionaryElement. Each element is read through
        // it, so every element returned for the code must be of that type for GetValue to succeed.
        PropertyInfo valueProperty = tradeDictionaryElementType.GetProperty(valuePropertyName);
        if (valueProperty == null)
        {
            return $"Błędna nazwa pola '{valuePropertyName}'";
        }
        // Ids are compared as strings, ordinally and case-sensitively, after ToString on the
        // element's id. An int 5 matches "5" but not "05". Decimal and date ids format with the
        // current culture, so 1.5 may become "1,5". A null id matches the first element whose id
        // is null. With duplicates, only the first match is used.
        var tradeDictionaryElement = dictionary.FirstOrDefault(x => string.Equals(idProperty.GetValue(x)?.ToString(), id));
        if (tradeDictionaryElement == null)
        {
            return $"Nie znaleziono elementu o identyfikatorze {id}";
        }

        // A null value property yields null, which is distinct from every error message above.
        return valueProperty.GetValue(tradeDictionaryElement)?.ToString();
    }

    /// <summary>
    /// Zwraca element słownika na podstawie kodu słownika i podanego id.
    /// </summary>
    /// <param name="dictionaryCode">Kod słownika</param>
    /// <param name="id">Id elementu słownika</param>
    /// <param name="idPropertyName">Nazwa pola Id</param>
    /// <param name="valuePropertyName">Nazwa pola wartości</param>
    /// <returns>Wartość elementu słownika</returns>
    public string RetrieveDictionaryElement(string dictionaryCode, string id, string idPropertyName, string valuePropertyName)
    {
        // Same lookup as the trade variant, but properties are resolved on DictionaryElement and
        // elements come from the general dictionary repository.
        var dictionary = RetrieveDictionaryElements(dictionaryCode);
        PropertyInfo idProperty = dictionaryElementType.GetProperty(idPropertyName);
        if (idProperty == null)
        {
            return $"Błędna nazwa identyfikatora '{idPropertyName}'";
        }
        PropertyInfo valueProperty = dictionaryElementType.GetProperty(valuePropertyName);
        if (valueProperty == null)
        {
            return $"Błędna nazwa pola '{valuePropertyName}'";
        }
        // Same matching rules as the trade lookup: ordinal string comparison of ToString output,
        // and the first match wins.
        var dictionaryElement = dictionary.FirstOrDefault(x => string.Equals(idProperty.GetValue(x)?.ToString(), id));
        if (dictionaryElement == null)
        {
            return $"Nie znaleziono elementu o identyfikatorze {id}";
        }

        return valueProperty.GetValue(dictionaryElement)?.ToString();
    }

    /// <summary>
    /// The code is passed to the repository unchanged. Unlike the trade dictionaries, there is no
    /// fixed list of accepted codes here.
    /// </summary>
    private IEnumerable<DictionaryElement> RetrieveDictionaryElements(string dictionaryCode)
    {
        return dictionaryElementRepository.Value.RetrieveDictionaryElements(dictionaryCode);
    }

    /// <summary>
    /// Maps a trade dictionary code to its repository method. Codes match exactly and
    /// case-sensitively, so "vatrates" falls through to the default. The code strings, including
    /// Polish ones such as "Rejony" or "KatalogTw", are what callers send, so renaming a case
    /// breaks lookups for that code.
    /// </summary>
    private IEnumerable<DictionaryElement> RetrieveTradeDictionaryElements(string dictionaryCode)
    {
        switch (dictionaryCode)
        {
            // Vat rates
            case "VatRates":
                return tradeDictionaryElementRepository.Value.RetrieveVatRates();
            // Produkty - słownik katalogów
            case "KatalogTw":
                return tradeDictionaryElementRepository.Value.RetrieveProductCatalogs();
            // Produkty - słownik rodzajów
            case "ProductKinds":
                return tradeDictionaryElementRepository.Value.RetrieveProductKinds();
            // Produkty - słownik jednostek
            case "UnitTypes":
                return tradeDictionaryElementRepository.Value.RetrieveUnitTypes();
            // Produkty - słownik rodzajów szablonów dostaw
            case "DeliveryTemplateKinds":
                return tradeDictionaryElementRepository.Value.RetrieveDeliveryTemplateKinds();
            // Produkty -  słownik zasady zaokrąglania ceny katalogowej
            case "PriceRoundings":
                return tradeDictionaryElementRepository.Value.RetrievePriceRoundings();
            // Produkty -  słownik przeliczeń do ceny sprzedaży 
            case "SalePriceTranslations":
                return tradeDictionaryElementRepository.Value.RetrieveSalePriceTranslations();
            // Produkty -  słownik typów produktów 
            case "ProductTypes":
                return tradeDictionaryElementRepository.Value.RetrieveProductTypes();
            // Produkty -  słownik kursów walut
            case "ExchangeRates":
                return tradeDictionaryElementRepository.Value.RetrieveCurrencyRates();
            // Sprzedaż - słownik rodzajów numeracji sprzedaży 
            case "DocumentNumerations":
                return tradeDictionaryElementRepository.Value.RetrieveDocumentNumerations();
            // Sprzedaż - słownik typów dokumentów sprzedaży 
            case "DocumentTypes":
                return tradeDictionaryElementRepository.Value.RetrieveDocumentTypes();
            // Sprzedaż - słownik rodzajów nazwy fiskalnej 
            case "FiscalNameKinds":
                return tradeDictionaryElementRepository.Value.RetrieveFiscalNameKinds();
            // Sprzedaż - słownik parametrów dokumentu zamówienia 
            case "ProductPostingParameter":
                return tradeDictionaryElementRepository.Value.RetrieveProductPosingParameters();
            // Sprzedaż - słownik wzorców dokumentu sprzedaży 
            case "SaleDocumentCatalog":
                return tradeDictionaryElementRepository.Value.RetrieveSaleDocumentCatalogs();
            // Magazyn -  słownik wzorców dokumentów magazynowych 
            case "InventoryDocumentCatalog":
                return tradeDictionaryElementRepository.Value.RetrieveInventoryDocumentCatalogs();
            // Sprzedaż - słownik rodzajów dokumentu sprzedaży 
            case "SaleDocumentKinds":
                return tradeDictionaryElementRepository.Value.RetrieveSaleDocumentKinds();
            // Magazyn -  słownik rodzajów dokumentów magazynowych 
            case "InventoryDocumentKinds":
                return tradeDictionaryElementRepository.Value.RetrieveInventoryDocumentKinds();
            // Sprzedaż - słownik typów bazowych dokumentów związanych
            case "DocumentBaseTypes":
                return tradeDictionaryElementRepository.Value.RetrieveDocumentBaseTypes();
            // Sprzedaż - słownik szablonów dokumentów handlowych 
            case "DocumentTemplates":
                return tradeDictionaryElementRepository.Value.RetrieveDocumentTemplates();
            // Sprzedaż - słownik magazynów
            case "Inventories":
                return tradeDictionaryElementRepository.Value.RetrieveInventories();
            // Sprzedaż - słownik wydziałów
            case "Departments":
                return tradeDictionaryElementRepository.Value.RetrieveDepartments();
            // Sprzedaż - słownik typów proponowanej rezerwacji 
            case "ReservationTypes":
                return tradeDictionaryElementRepository.Value.RetrieveReservationTypes();
            // Sprzedaż - słownik typów sprzedaży korygującej
            case "CorrectionTypes":
                return tradeDictionaryElementRepository.Value.RetrieveCorrectionTypes();
            // Sprzedaż - słownik sposobów rejestracji
            case "RegisterMethods":
                return tradeDictionaryElementRepository.Value.RetrieveRegisterMethods();
            // Sprzedaż - słownik typów podatków
            case "CalculateVatMethods":
                return tradeDictionaryElementRepository.Value.RetrieveCalculateVatMethods();
            // Sprzedaż - VAT - słownik rejestrów VAT
            case "VatRegisters":
                return tradeDictionaryElementRepository.Value.RetrieveVatRegisters();
            // Sprzedaż - VAT - słownik rejestrów VAT z przypisanymi stawkami
            case "VatRegistersWithRates":
                return tradeDictionaryElementRepository.Value.RetrieveVatRegistersWithRates();
            // Kontrahenci - słownik adresów kontrahenta
            case "AddressesCatalog":
                return tradeDictionaryElementRepository.Value.RetrieveAddressCatalogs();
            // Kontrahenci - słownik jednostek miary WMSP
            case "UnitsOfMeasure":
                return tradeDictionaryElementRepository.Value.RetrieveUnitOfMeasurements();
            // Kontrahenci - słownik rodzaj rabatu
            case "DiscountKind":
                return tradeDictionaryElementRepository.Value.RetrieveDiscountKinds();
            // Magazyn - słownik trybu wydawania
            case "InventoryDocumentIssueMode":
                return tradeDictionaryElementRepository.Value.RetrieveInventoryDocumentIssueModes();
            // Sprzedaż - Dokument sprzedaży - słownik definicji dokumentu
            case "SaleDocumentDescriptions":
                return tradeDictionaryElementRepository.Value.RetrieveSaleDocumentDescriptions();
            // Sprzedaż - Dokument zewnętrzny - słownik definicji dokumentu
            case "ForeignOrderDocumentDescriptions":
                return tradeDictionaryElementRepository.Value.RetrieveForeignOrderDescriptions();
            // Magazyn - słownik definicji dokumentów magazynowych 
            case "InventoryDocumentDescriptions":
                return tradeDictionaryElementRepository.Value.RetrieveInventoryDocumentDescriptions();
            // Sprzedaż - Dokument sprzedaży - słownik definicji dokumentu korekty
            case "SaleDocumentCorrectionDescriptions":
                return tradeDictionaryElementRepository.Value.RetrieveSaleDocumentCorrectionDescriptions();
            // Sprzedaż - Dokument sprzedaży - słownik rejestrów płatności powiązanych z wydziałami
            case "DepartmentPaymentRegistries":
                return tradeDictionaryElementRepository.Value.RetrieveDepartmentPaymentRegistries();
            // Dokumenty zewnętrzne - słowniki rodzajów dokumentu
            case "ForeignOrderDocumentKinds":
                return tradeDictionaryElementRepository.Value.RetrieveForeignOrderKinds();
            // Dokumenty zewnętrzne - słownik wzorców dokumentu zewnętrznego
            case "ForeignOrderDocumentCatalog":
                return tradeDictionaryElementRepository.Value.RetrieveForeignOrderCatalogs();
            // Faktura zaliczka - słownik typu kwoty opisu płatności faktury zaliczki
            case "AdvanceInvoiceDescriptionType":
                return tradeDictionaryElementRepository.Value.RetrieveAdvanceInvoiceDescriptionTypes();
            // Faktura zaliczka - słownik kwot płatności faktury zaliczki
            case "AdvanceInvoicePaymentAmount":
                return tradeDictionaryElementRepository.Value.RetrieveAdvanceInvoicePaymentAmounts();
            // Faktura zaliczka - słownik rozbicia płatności faktury zaliczki
            case "AdvanceInvoicePaymentBreakdown":
                return tradeDictionaryElementRepository.Value.RetrieveAdvanceInvoicePaymentBreakdowns();
            // Magazyn - rejestry magazynowe
            case "InventoryRegisters":
                return tradeDictionaryElementRepository.Value.RetrieveInventoryRegisters();
            // Słownik pozycji dostawy / faktury dokumentów importowo-eksportowych
            case "DeliveryPositions":
                return tradeDictionaryElementRepository.Value.RetrieveDeliveryPositions();
            // Słownik kodów importowo-eksportowych
            case "ForeignCodes":
                return tradeDictionaryElementRepository.Value.RetrieveForeignCodes();
            // Słownik krajów importowo-eksportowych
            case "IntrastatCountries":
                return tradeDictionaryElementRepository.Value.RetrieveIntrastatCountries();
            // Stałe faktury sprzedaży - słownik interwałów cyklicznego drukowania
            case "InvoiceTemplateInterval":
                return tradeDictionaryElementRepository.Value.RetrieveInvoiceTemplateIntervals();
            // Stałe faktury sprzedaży - słownik powtarzanie faktur
            case "RecurringInvoiceDictionary":
                return tradeDictionaryElementRepository.Value.RetrieveRecurringInvoiceDictionary();
            // Ogólne - słownik walut (BANKI)
            case "Currency":
                return tradeDictionaryElementRepository.Value.RetrieveCurrencies();
            //Ogólne - słownik walut % (BANKI)
            case "CurrencyWithPercent":
                return tradeDictionaryElementRepository.Value.RetrieveCurrencyWithPercent();
            // Słownik wzorców konta analitycznego dokumentów sprzedaży
            case "SaleAccountingPattern":
                return tradeDictionaryElementRepository.Value.RetrieveSaleAccountingPatternElements();
            // Słownik wzorców konta analitycznego dokumentów magazynowych
            case "InventoryAccountingPattern":
                return tradeDictionaryElementRepository.Value.RetrieveInventoryAccountingPatternElements();
            // BANK - słownik regionów(województw)
            case "Rejony":
                return tradeDictionaryElementRepository.Value.RetrieveProvinces();
            // BANK - Słownik Miejscowości / Powiatów
            case "Powiaty":
                return tradeDictionaryElementRepository.Value.RetrieveDistricts();
            // BANK - Słownik Miejscowości / Gmin
            case "Gminy":
                return tradeDictionaryElementRepository.Value.RetrieveCommunes();
            // BANK - słownik typów okresów odsetek
            case "InterestPeriodTypes":
                return tradeDictionaryElementRepository.Value.RetrieveInterestPeriodTypes();
            // BANK - słownik rejestrów płatności
            case "PaymentRegistries":
                return tradeDictionaryElementRepository.Value.RetrievePaymentRegistries();
            // BANK - słownik form płatności kontrahenta
            case "PaymentForms":
                return tradeDictionaryElementRepository.Value.RetrievePaymentForms();
            // Sprzedaż - Dokument sprzedaży - słownik cenników kontahenta - demarktywizacja
            case "SellingPriceTypes":
                return tradeDictionaryElementRepository.Value.RetrieveSellingPriceTypes();
            // Sprzedaż - Dokument sprzedaży - słownik cenników kontahenta (na wierszach) - demarktywizacja
            case "PositionsSellingPriceTypes":
                return tradeDictionaryElementRepository.Value.RetrievePositionsSellingPriceTypes();
            // Sprzedaż - Dokument sprzedaży - słownik rodzaju cen na wierszach - demaktywizacja
            case "SalesPriceKinds":
                return tradeDictionaryElementRepository.Value.RetrieveSalesPriceKinds();
            // Sprzedaż - Dokument sprzedaży - słownik wzorców dokumentu kontrahenta
            case "KatalogKh":
                return tradeDictionaryElementRepository.Value.RetrieveContractorCatalogs();
            // Kontrahenci - słownik rejestrów płatności powiązanych z kontrahentem
            case "ContractorPaymentRegistries": 
                return tradeDictionaryElementRepository.Value.RetrieveContractorPaymentRegistries();
            // Księgowość - wzorce księgowań do dokumentów sprzedaży oraz magazynowych
            case "AccountingPatterns":
                return tradeDictionaryElementRepository.Value.RetrieveAccountingPatterns();



            // An unknown or null code returns an empty list rather than throwing. A switch on a
            // null string reaches default.
            default:
                return new List<DictionaryElement>();
        }
    }
}
