/*
 * Module-wide constants and settings: the name of the OID list parameter, an application label, an
 * optional database command timeout, a switch for translating custom field names, and the names of
 * trade dictionaries.
 */
namespace Lorvomex.WebAPI.Module.RepX {
    internal static class WellKnown {

        /// <summary>
        /// Fixed at compile time, unlike the static fields below, which can be changed at runtime.
        /// </summary>
        public const string OidListParameterName = "OidList";

        /// <summary>
        /// Plain static field, not readonly, so any code in the assembly can reassign it, and the
        /// new value holds for the rest of the process.
        /// </summary>
        public static string AppLine = "Lorvomex WebApi";
        /// <summary>
        /// Sets the command timeout for database queries.
        /// </summary>
        public static int? DbCommandTimeout = (int?)null;

        /// <summary>
        /// Process-wide switch, on by default; reassigning it affects every later reader.
        /// </summary>
        public static bool TranslateCustomFieldNames = true;

        /// <summary>
        /// Dictionary names used as string keys. Most are built with nameof, so each value equals
        /// its member name, and renaming a member also changes the key text; any data holding the
        /// old text would then no longer match.
        /// </summary>
        internal static class TradeDictionaries {
            public const string VatRates = nameof(VatRates);
            public const string SaleDocumentDescriptions = nameof(SaleDocumentDescriptions);
            public const string SaleDocumentCorrectionDescriptions = nameof(SaleDocumentCorrectionDescriptions);
            public const string ForeignOrderDocumentDescriptions = nameof(ForeignOrderDocumentDescriptions);
            public const string InventoryDocumentDescriptions = nameof(InventoryDocumentDescriptions);
            public const string VatRegisters = nameof(VatRegisters);
            public const string VatRegistersWithRates = nameof(VatRegistersWithRates);
            /// <summary>
            /// KatalogTw, and KatalogKh below, keep their names exactly as written, since their
            /// nameof values are these spellings.
            /// </summary>
            public const string KatalogTw = nameof(KatalogTw);
            public const string SaleDocumentCatalog = nameof(SaleDocumentCatalog);
            public const string InventoryDocumentCatalog = nameof(InventoryDocumentCatalog);
            public const string ForeignOrderDocumentCatalog = nameof(ForeignOrderDocumentCatalog);
            public const string ExchangeRates = nameof(ExchangeRates);
            public const string ProductPostingParameter = nameof(ProductPostingParameter);
            public const string Currency = nameof(Currency);
            public const string CurrencyWithPercent = nameof(CurrencyWithPercent);
            public const string ProductKinds = nameof(ProductKinds);
            public const string SaleDocumentKinds = nameof(SaleDocumentKinds);
            public const string DocumentNumerations = nameof(DocumentNumerations);
            public const string DocumentTypes = nameof(DocumentTypes);
            public const string Inventories = nameof(Inventories);
            public const string Departments = nameof(Departments);
            public const string ForeignOrderDocumentKinds = nameof(ForeignOrderDocumentKinds);
            public const string InventoryDocumentKinds = nameof(InventoryDocumentKinds);
            public const string SaleAccountingPattern = nameof(SaleAccountingPattern);
            public const string InventoryAccountingPattern = nameof(InventoryAccountingPattern);
            public const string AddressesCatalog = nameof(AddressesCatalog);
            public const string UnitTypes = nameof(UnitTypes);
            public const string DeliveryTemplateKinds = nameof(DeliveryTemplateKinds);
            public const string PriceRoundings = nameof(PriceRoundings);
            public const string SalePriceTranslations = nameof(SalePriceTranslations);
            public const string ProductTypes = nameof(ProductTypes);
            public const string FiscalNameKinds = nameof(FiscalNameKinds);
            public const string DocumentBaseTypes = nameof(DocumentBaseTypes);
            public const string DocumentTemplates = nameof(DocumentTemplates);
            public const string ReservationTypes = nameof(ReservationTypes);
            public const string CorrectionTypes = nameof(CorrectionTypes);
            public const string RegisterMethods = nameof(RegisterMethods);
            public const string CalculateVatMethods = nameof(CalculateVatMethods);
            public const string UnitsOfMeasure = nameof(UnitsOfMeasure);
            public const string DiscountKind = nameof(DiscountKind);
            public const string DepartmentPaymentRegistries = nameof(DepartmentPaymentRegistries);
            public const string AdvanceInvoiceDescriptionType = nameof(AdvanceInvoiceDescriptionType);
            public const string AdvanceInvoicePaymentAmount = nameof(AdvanceInvoicePaymentAmount);
            public const string AdvanceInvoicePaymentBreakdown = nameof(AdvanceInvoicePaymentBreakdown);
            public const string InventoryRegisters = nameof(InventoryRegisters);
            public const string DeliveryPositions = nameof(DeliveryPositions);
            public const string ForeignCodes = nameof(ForeignCodes);
            public const string IntrastatCountries = nameof(IntrastatCountries);
            public const string InventoryDocumentIssueMode = nameof(InventoryDocumentIssueMode);
            public const string InvoiceTemplateInterval = nameof(InvoiceTemplateInterval);
            public const string RecurringInvoiceDictionary = nameof(RecurringInvoiceDictionary);
            /// <summary>
            /// Unlike the rest, these three hold literal text that differs from the member name.
            /// Renaming Provinces, Districts or Communes leaves the key unchanged, and searching
            /// for the key text will not find the identifier.
            /// </summary>
            public const string Provinces = "Rejony";
            public const string Districts = "Powiaty";
            public const string Communes = "Gminy";
            public const string InterestPeriodTypes = nameof(InterestPeriodTypes);
            public const string PaymentRegistries = nameof(PaymentRegistries);
            public const string PaymentForms = nameof(PaymentForms);
            public const string SellingPriceTypes = nameof(SellingPriceTypes);
            public const string PositionsSellingPriceTypes = nameof(PositionsSellingPriceTypes);
            public const string SalesPriceKinds = nameof(SalesPriceKinds);
            public const string KatalogKh = nameof(KatalogKh);
            public const string ContractorPaymentRegistries = nameof(ContractorPaymentRegistries);
            public const string AccountingPatterns = nameof(AccountingPatterns);
        }
    }
}
