/*
 * Builds the lookup lists of the trade module as sequences of TradeDictionaryElement, either by
 * querying SQL tables and views or by creating fixed entries in code. Each database-backed method
 * runs one SELECT through GetListCommand, which loads every row into a model type and returns a
 * list. A Select then copies the model's fields into the shared slots of TradeDictionaryElement,
 * such as Id, Shortcut, Title, IsActive and RegistryType. Several methods are built from others:
 * some append a fixed entry to another method's result, RetrieveVatRegistersWithRates pairs VAT
 * registers with VAT rates, and the description methods share one parameterised query.
 * RetrieveIntrastatCountries is the only method that goes through the lazily supplied dictionary
 * element repository. The class caches no results, so every call queries the database again or
 * builds new objects.
 */
using Lorvomex.WebAPI.Module.RepX.Abstractions;
using Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrilaDex.Common.Business.Interfaces;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    /// <summary>
    /// Read-only repository on top of BaseReadOnlyDataAdapter. The SQLHelper property and the
    /// CreateAndLoad method used by GetListCommand come from that base adapter, because neither is
    /// declared in this class. Every public method returns a sequence of TradeDictionaryElement,
    /// except RetrieveIntrastatCountries, which returns DictionaryElement items from the other
    /// repository.
    /// </summary>
    public class TradeDictionaryElementRepository : BaseReadOnlyDataAdapter, ITradeDictionaryElementRepository
    {
        /// <summary>
        /// Wrapped in Lazy so that this repository does not need the dictionary element repository
        /// until it is used. Its Value is read only in RetrieveIntrastatCountries, so callers that
        /// only use the other lists never ask the container for that instance through this field.
        /// </summary>
        private readonly Lazy<IDictionaryElementRepository> dictionaryElementRepository;
        /// <summary>
        /// Used as the DocumentTypeId of the first group of templates in RetrieveDocumentTemplates.
        /// The later groups there use 101, 102, 103, 104, 105 and 107. These equal this value plus
        /// the Ids 1, 2, 3, 4, 5 and 7 returned by RetrieveDocumentBaseTypes, where Id 0 is
        /// 'Dokumenty sprzedaży'. For example, base type Id 2, 'Dokumenty magazynowe', matches
        /// DocumentTypeId 102 on templates such as 'Wydanie z magazynu'.
        /// </summary>
        private const int IdZeroDocumentTemplateOffset = 100;

        /// <summary>
        /// Passes the container and the SQL helper to the base adapter, which runs the queries. The
        /// Lazy wrapper is stored as given and its Value is not read here, so building this
        /// repository does not force the dictionary element repository to be created.
        /// </summary>
        public TradeDictionaryElementRepository(IUnityContainer unityContainer, ISQLHelper sqlHelper, Lazy<IDictionaryElementRepository> dictionaryElementRepository) : base(unityContainer, sqlHelper)
        {
            this.dictionaryElementRepository = dictionaryElementRepository;
        }

        /// <summary>
        /// Returns one element per row of HM.Registry; there is no WHERE clause, so inactive
        /// registries are included and carry IsActive false. Code becomes Shortcut and Name becomes
        /// Title. UserHasAccess is set to true on every row without any check against the current
        /// user. RetrieveContractorPaymentRegistries returns exactly this list.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrievePaymentRegistries()
        {
            // The column aliases give the result set the same names as the PaymentRegistry
            // properties read in the projection (Active as IsActive, IdPaymentForm as
            // PaymentFormId, VatRegister as IsVatRegister); columns left out of the list are not
            // fetched. The Select is deferred: the SQL has already run inside GetListCommand, but
            // the elements are created only when the caller enumerates.
            return GetListCommand<PaymentRegistry>("SELECT Id, Active AS IsActive, Code, [Name], IdPaymentForm AS PaymentFormId, RegistryType, VatRegister AS IsVatRegister FROM [HM].[Registry] r")
                .Select(reg => new TradeDictionaryElement
                               {
                                   Id = reg.Id,
                                   IsActive = reg.IsActive,
                                   Shortcut = reg.Code,
                                   Title = reg.Name,
                                   PaymentFormId = reg.PaymentFormId,
                                   RegistryType = reg.RegistryType,
                                   IsVatRegister = reg.IsVatRegister,
                                   UserHasAccess = true
                               });
        }

        /// <summary>
        /// Name fills both Shortcut and Title, so the two are always equal for payment forms.
        /// Active is numeric in the model, and any value above zero counts as active: Active 1
        /// gives IsActive true, while Active 0 or a negative value gives false. Client,
        /// RegistryType and Days are copied unchanged.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrievePaymentForms()
        {
            return GetListCommand<PaymentForm>("SELECT * FROM hm.PaymentForm")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Name,
                                    Title = elem.Name,
                                    Client = elem.Client,
                                    IsActive = elem.Active > 0,
                                    RegistryType = elem.RegistryType,
                                    Days = elem.Days
                                });
        }

        /// <summary>
        /// SaleKindId turns the gross/net flag into 1 or 2, the same Ids that
        /// RetrieveSalesPriceKinds gives to 'Brutto' and 'Netto'. For example, a price type with
        /// IsGross true gets SaleKindId 1, and one with IsGross false gets 2. Symbol fills Shortcut
        /// and Name fills Title.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSellingPriceTypes()
        {
            return GetListCommand<PriceType>("SELECT * FROM hm.SellingPriceTypes")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Symbol,
                                    Title = elem.Name,
                                    IsActive = elem.IsActive,
                                    SaleKindId = elem.IsGross ? 1 : 2
                                });
        }

        /// <summary>
        /// Returns the selling price types from the database followed by one fixed entry with Id 0
        /// and Shortcut '0'. The database part is queried again on each call, so the list reflects
        /// the table's current contents.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrievePositionsSellingPriceTypes()
        {
            // ToList runs the deferred projection and gives a mutable list, because an entry can't
            // be added to the Select sequence. The returned list holds the element objects created
            // here, so later enumeration does not create them again.
            var sellingPriceTypes = RetrieveSellingPriceTypes().ToList();
            // The fixed entry always goes last. Its SaleKindId of 1 is the Id of 'Brutto' in
            // RetrieveSalesPriceKinds. No check is made for a database row that also has Id 0.
            sellingPriceTypes.Add(new TradeDictionaryElement
            {
                Id = 0,
                Shortcut = "0",
                Title = "cena użytkownika",
                IsActive = true,
                SaleKindId = 1
            });

            return sellingPriceTypes;
        }

        /// <summary>
        /// Fixed two-entry list. Its Ids 1 and 2 are the values that RetrieveSellingPriceTypes
        /// writes into SaleKindId (1 when IsGross, otherwise 2). A new list with new objects is
        /// built on every call, so callers may change entries without affecting later calls.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSalesPriceKinds()
        {
            return new List<TradeDictionaryElement>()
            {
                new TradeDictionaryElement
                {
                    Id = 1,
                    Title = "Brutto",
                    Shortcut = "Brutto",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 2,
                    Title = "Netto",
                    Shortcut = "Netto",
                    IsActive = true
                }
            };
        }

        /// <summary>
        /// Loads every contractor catalog and turns each one into an element with CatalogToElement,
        /// which stores the catalog's ParentId in Position. The product, sale, inventory and
        /// foreign order catalog lists use the same converter, so all catalog lists share one
        /// shape.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveContractorCatalogs()
        {
            return GetListCommand<CardIndexCatalog>("SELECT * FROM hm.ContractorCatalog")
                .Select(CatalogToElement);
        }

        /// <summary>
        /// Delegates to RetrievePaymentRegistries, so it runs the same query and yields the same
        /// mapping, including UserHasAccess true on every row. Any change to that method changes
        /// this list as well.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveContractorPaymentRegistries()
        {
            return RetrievePaymentRegistries();
        }

        /// <summary>
        /// Returns accounting schemes of every document type. Shortcut fills both Shortcut and
        /// Title, and the scheme's Name goes into Description.
        /// RetrieveInventoryAccountingPatternElements and RetrieveSaleAccountingPatternElements use
        /// the same projection on rows of the same table filtered by DocumentTypeId, so their
        /// elements also appear here.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveAccountingPatterns()
        {
            return GetListCommand<AccountingScheme>("SELECT * FROM hm.AccountingScheme")
                .Select(elem => new TradeDictionaryElement
                {
                    Id = elem.Id,
                    Shortcut = elem.Shortcut,
                    Title = elem.Shortcut,
                    Description = elem.Name,
                    DocumentTypeId = elem.DocumentTypeId,
                    IsActive = elem.IsActive
                });
        }
        /// <summary>
        /// Two fixed entries, Ids 1 and 2, with the one-letter shortcuts 'R' and 'D'. Title and
        /// Description hold the same word. New objects are created on each call.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInterestPeriodTypes()
        {
            return new List<TradeDictionaryElement>()
            {
                new TradeDictionaryElement
                {
                    Id = 1,
                    Title = "Rocznie",
                    Description = "Rocznie",
                    Shortcut = "R",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 2,
                    Title = "Dziennie",
                    Description = "Dziennie",
                    Shortcut = "D",
                    IsActive = true
                }
            };
        }

        /// <summary>
        /// Reads the elements of one element kind, picked by the kind's Guid, from the shared
        /// SSCommon element tables. The rows are loaded straight into TradeDictionaryElement with
        /// no projection step, so the SQL aliases name the element fields to fill: for example,
        /// ElementId is read as Id and ElementKindId as DictionaryId. RetrieveDistricts and
        /// RetrieveProvinces follow the same pattern for other kinds.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveCommunes()
        {
            // Each OUTER APPLY looks up one extended attribute by its Name and yields NULL when
            // the element lacks that attribute, so elements with missing codes are still returned
            // rather than dropped. GUSCode and CommuneCode both come from the same 'Kod GUS'
            // attribute, so they hold equal values. If an element has two attribute rows with the
            // same Name, the applies multiply its rows; DISTINCT removes only rows that are
            // identical in every selected column. The outer SELECT * over the derived table s
            // returns the inner columns unchanged.
            var query = @"
SELECT * 
FROM (
	SELECT DISTINCT 
	el.[ElementId] AS [Id],
	el.[Shortcut] AS [Shortcut],
	el.[ElementKindId] AS [DictionaryId],
	el.[Guid] AS [Guid],
	el.[Title] AS [Title],
	code.[Code] AS [GUSCode],
	province.[Code] AS [ProvinceCode],
	district.[Code] AS [DistrictCode],
	code.[Code] AS [CommuneCode],
	kind.[Kind] AS [CommuneKind]
	FROM [SSCommon].[STElements] el
	INNER JOIN [SSCommon].[STElementKinds] elKind ON elKind.[ElementKindId] = el.[ElementKindId]
	OUTER APPLY (SELECT [StringValue] AS [Code] FROM [SSCommon].[STElementExAttributes] WHERE [ElementId] = el.[ElementId] AND [Name] = 'Kod GUS') AS code
	OUTER APPLY (SELECT [StringValue] AS [Code] FROM [SSCommon].[STElementExAttributes] WHERE [ElementId] = el.[ElementId] AND [Name] = 'Kod GUS województwa') AS province
	OUTER APPLY (SELECT [StringValue] AS [Code] FROM [SSCommon].[STElementExAttributes] WHERE [ElementId] = el.[ElementId] AND [Name] = 'Kod GUS powiatu') AS district
	OUTER APPLY (SELECT [StringValue] AS [Kind] FROM [SSCommon].[STElementExAttributes] WHERE [ElementId] = el.[ElementId] AND [Name] = 'Rodzaj gminy GUS') AS kind
	WHERE elKind.[Guid] = '43dc9be6-a4ed-44b0-aeb1-38c729eafbd5'
) AS s";

            // GetListCommand creates TradeDictionaryElement objects directly from the rows, unlike
            // most other methods, which load a model type first.
            return GetListCommand<TradeDictionaryElement> (query);
        }
        /// <summary>
        /// Same query shape as RetrieveCommunes but for another element kind Guid. Besides the
        /// element's own code, only the province attribute is joined. GUSCode and DistrictCode both
        /// take the 'Kod GUS' value, so they are equal for each district.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDistricts()
        {
            // No commune columns are selected here, so CommuneCode and CommuneKind are not filled
            // by this query. Each district keeps ProvinceCode from its own 'Kod GUS województwa'
            // attribute, or NULL when that attribute is missing.
            var query = @"
SELECT * 
FROM (
	SELECT DISTINCT 
	el.[ElementId] AS [Id],
	el.[Shortcut] AS [Shortcut],
	el.[ElementKindId] AS [DictionaryId],
	el.[Guid] AS [Guid],
	el.[Title] AS [Title],
	code.[Code] AS [GUSCode],
	province.[Code] AS [ProvinceCode],
	code.[Code] AS [DistrictCode]
	FROM [SSCommon].[STElements] el
	INNER JOIN [SSCommon].[STElementKinds] elKind ON elKind.[ElementKindId] = el.[ElementKindId]
	OUTER APPLY (SELECT [StringValue] AS [Code] FROM [SSCommon].[STElementExAttributes] WHERE [ElementId] = el.[ElementId] AND [Name] = 'Kod GUS') AS code
	OUTER APPLY (SELECT [StringValue] AS [Code] FROM [SSCommon].[STElementExAttributes] WHERE [ElementId] = el.[ElementId] AND [Name] = 'Kod GUS województwa') AS province
	WHERE elKind.[Guid] = 'bceb8534-31e9-4200-8124-d492a6c359ba'
) AS s";

            return GetListCommand<TradeDictionaryElement>(query);
        }
        /// <summary>
        /// The narrowest of the three territorial queries: it makes a single attribute lookup,
        /// whose 'Kod GUS' value fills both GUSCode and ProvinceCode. A province's ProvinceCode is
        /// therefore read from its own code attribute, while districts and communes read
        /// ProvinceCode from a separate 'Kod GUS województwa' attribute.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveProvinces()
        {
            // The outer SELECT * wraps a DISTINCT subquery, as in the other two territorial
            // queries. With only one OUTER APPLY, a province yields one row per distinct 'Kod GUS'
            // value, or one row with NULL codes when it has none.
            var query = @"
SELECT * 
FROM (
	SELECT DISTINCT 
	el.[ElementId] AS [Id],
	el.[Shortcut] AS [Shortcut],
	el.[ElementKindId] AS [DictionaryId],
	el.[Guid] AS [Guid], 
	el.[Title] AS [Title],
	code.[Code] AS [GUSCode],
	code.[Code] AS [ProvinceCode]
	FROM [SSCommon].[STElements] el
	INNER JOIN [SSCommon].[STElementKinds] elKind ON elKind.[ElementKindId] = el.[ElementKindId]
	OUTER APPLY (SELECT [StringValue] AS [Code] FROM [SSCommon].[STElementExAttributes] WHERE [ElementId] = el.[ElementId] AND [Name] = 'Kod GUS') AS code
	WHERE elKind.[Guid] = '9628EDDA-2DA6-4052-82F5-EA8D3B639E97'
) AS s";

            return GetListCommand<TradeDictionaryElement>(query);
        }

        /// <summary>
        /// Same projection as RetrieveAccountingPatterns, limited in SQL to schemes with
        /// DocumentTypeId 9125, so every returned element carries DocumentTypeId 9125. When no
        /// scheme has that type, the result is empty.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInventoryAccountingPatternElements()
        {
            // The filter is a literal number in the SQL text; changing the document type means
            // editing this string.
            return GetListCommand<AccountingScheme>("SELECT * FROM hm.AccountingScheme WHERE DocumentTypeId = 9125")
                .Select(elem => new TradeDictionaryElement
                {
                    Id = elem.Id,
                    Shortcut = elem.Shortcut,
                    Title = elem.Shortcut,
                    Description = elem.Name,
                    DocumentTypeId = elem.DocumentTypeId,
                    IsActive = elem.IsActive
                });
        }

        /// <summary>
        /// Same projection as RetrieveAccountingPatterns, limited in SQL to schemes with
        /// DocumentTypeId 9121, so every returned element carries DocumentTypeId 9121.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSaleAccountingPatternElements()
        {
            return GetListCommand<AccountingScheme>("SELECT * FROM hm.AccountingScheme WHERE DocumentTypeId = 9121")
                .Select(elem => new TradeDictionaryElement
                {
                    Id = elem.Id,
                    Shortcut = elem.Shortcut,
                    Title = elem.Shortcut,
                    Description = elem.Name,
                    DocumentTypeId = elem.DocumentTypeId,
                    IsActive = elem.IsActive
                });
        }

        /// <summary>
        /// Appends one extra entry, with Id 0 and Shortcut '%', after all the currencies read by
        /// RetrieveCurrencies. The entry is built in code and is never read from hm.Currency. Each
        /// call re-queries the currencies.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveCurrencyWithPercent()
        {
            // ToList is needed before the entry can be appended. It also runs the deferred
            // projection, so the returned list holds fixed objects instead of a sequence that
            // would create new ones on each enumeration.
            var currencies = RetrieveCurrencies().ToList();
            currencies.Add(new TradeDictionaryElement
            {
                Id = 0,
                Shortcut = "%",
                Title = "Obliczanie kwoty procentowej",
                IsActive = true,
            });

            return currencies;
        }

        /// <summary>
        /// One element per hm.Currency row. The currency's Shortcut is kept as Shortcut and Name
        /// becomes Title. RetrieveCurrencyRates reads the same table again to label each rate with
        /// this Shortcut.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveCurrencies()
        {
            return GetListCommand<Currency>("SELECT * FROM hm.Currency")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Shortcut,
                                    Title = elem.Name,
                                    IsActive = elem.IsActive
                                });
        }

        /// <summary>
        /// Fixed list of nine placeholder entries, Ids 1 to 9. Shortcut holds the '#' token and
        /// Title its label. The Shortcuts '#M' and '#R' also appear in
        /// RetrieveDeliveryTemplateKinds with different Ids and Titles, so Ids from the two lists
        /// can't be mixed.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveRecurringInvoiceDictionary()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           // Ids 1 to 3 are the '#M' month tokens with offsets -1, none and +1.
                           // Ids 4 to 6 are the '#MS' tokens with the same three offsets. Ids 7 to
                           // 9 are the '#R' year tokens with offsets -1, none and +1.
                           Id = 1,
                           Title = "Miesiąc wystawienia faktury - 1",
                           Shortcut = "#M-1",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "Miesiąc wystawienia faktury",
                           Shortcut = "#M",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Title = "Miesiąc wystawienia faktury +1",
                           Shortcut = "#M+1",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 4,
                           Title = "Miesiąc wystawienia faktury - 1 słownie",
                           Shortcut = "#MS-1",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 5,
                           Title = "Miesiąc wystawienia faktury słownie",
                           Shortcut = "#MS",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 6,
                           Title = "Miesiąc wystawienia faktury +1 słownie",
                           Shortcut = "#MS+1",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 7,
                           Title = "Poprzedni rok",
                           Shortcut = "#R-1",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 8,
                           Title = "Bieżący rok",
                           Shortcut = "#R",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 9,
                           Title = "Następny rok",
                           Shortcut = "#R+1",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Five fixed interval choices, Ids 1 to 5, with Title and Shortcut set to the same label.
        /// Three month-based variants come first, then the week and the year options.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInvoiceTemplateIntervals()
        {
            return new List<TradeDictionaryElement>()
            {
                new TradeDictionaryElement
                {
                    Id = 1,
                    Title = "Miesiąc (wskazany dzień)",
                    Shortcut = "Miesiąc (wskazany dzień)",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 2,
                    Title = "Miesiąc (pierwszego dnia)",
                    Shortcut = "Miesiąc (pierwszego dnia)",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 3,
                    Title = "Miesiąc (ostatniego dnia)",
                    Shortcut = "Miesiąc (ostatniego dnia)",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 4,
                    Title = "Tydzień",
                    Shortcut = "Tydzień",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 5,
                    Title = "Rok (wskazany dzień)",
                    Shortcut = "Rok (wskazany dzień)",
                    IsActive = true
                }
            };
        }

        /// <summary>
        /// Merges two named dictionaries from the dictionary element repository. Entries of 'Kraje'
        /// are adjusted in place, then every entry of 'Miejsce przeznaczenia' is appended after
        /// them. The method changes the objects that RetrieveDictionaryElements returned instead of
        /// building new ones, and the returned sequence is the countries list itself.
        /// </summary>
        public IEnumerable<DictionaryElement> RetrieveIntrastatCountries()
        {
            // The first read of Value here resolves the repository. Lazy returns the same instance
            // for the second call below.
            var countries = dictionaryElementRepository.Value.RetrieveDictionaryElements("Kraje");

            foreach (var country in countries)
            {
                // Description is overwritten with Title for every country, whatever it held
                // before.
                country.Description = country.Title;
                // The comparison is exact and ordinal, so only the Shortcut 'EL' is rewritten to
                // 'GR' and only 'RS' to 'XS'; values such as 'el' or ' EL' pass through unchanged.
                // Calling Equals on the literal means a null Shortcut simply fails to match
                // instead of throwing.
                if ("EL".Equals(country.Shortcut))
                {
                    country.Shortcut = "GR";
                }
                else if ("RS".Equals(country.Shortcut))
                {
                    country.Shortcut = "XS";
                }
            }

            // Destinations come from a second dictionary and are all set active, whatever flag
            // they had. They do not get the Shortcut rewrite or the Description copy applied to
            // countries.
            var destinations = dictionaryElementRepository.Value.RetrieveDictionaryElements("Miejsce przeznaczenia");
            destinations.ForEach(x => { x.IsActive = true; });

            // AddRange places the destinations after the countries, so the countries keep their
            // original order at the front. No duplicates are removed between the two dictionaries.
            countries.AddRange(destinations);

            return countries;
        }

        public IEnumerable<TradeDictionaryElement> RetrieveForeignCodes()
        {
            return new List<TradeDictionaryElement>();
        }

        /// <summary>
        /// Maps every row of hm.dw to an element: Kod goes into Shortcut, IdTw into ProductId and
        /// Data into Date. Every row is marked active regardless of its stored state, and no Title
        /// is set.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDeliveryPositions()
        {
            return GetListCommand<DeliveryPosition>("SELECT * FROM hm.dw")
                .Select(p => new TradeDictionaryElement
                             {
                                 Shortcut = p.Kod,
                                 Id = p.Id,
                                 ProductId = p.IdTw,
                                 Date = p.Data,
                                 IsActive = true
                             });
        }

        /// <summary>
        /// Name fills both Title and Description, and the register Type fills both RegistryType and
        /// DictionaryId unchanged. RetrieveVatRegisters differs here: it maps Type 181 to
        /// DictionaryId 1 before storing it.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInventoryRegisters()
        {
            return GetListCommand<InventoryRegister>("SELECT * FROM hm.InventoryRegisterView")
                .Select(v => new TradeDictionaryElement
                             {
                                 Id = v.Id,
                                 Title = v.Name,
                                 Description = v.Name,
                                 Shortcut = v.Code,
                                 IsActive = v.IsActive,
                                 RegistryType = v.Type,
                                 DictionaryId = v.Type
                             });
        }

        /// <summary>
        /// Three fixed options with Ids 1, 2 and 4; there is no Id 3. Title and Shortcut repeat the
        /// same label. The third entry sits at list index 2 but has Id 4.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveAdvanceInvoicePaymentBreakdowns()
        {
            return new List<TradeDictionaryElement>()
            {
                new TradeDictionaryElement
                {
                    Id = 1,
                    Title = "Rozbij proporcjonalnie wg stawek VAT",
                    Shortcut = "Rozbij proporcjonalnie wg stawek VAT",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 2,
                    Title = "Rozbij proporcjonalnie pomiędzy pozycje",
                    Shortcut = "Rozbij proporcjonalnie pomiędzy pozycje",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 4,
                    Title = "Nie rozbijaj kwoty (bez pozycji)",
                    Shortcut = "Nie rozbijaj kwoty (bez pozycji)",
                    IsActive = true
                }
            };
        }

        /// <summary>
        /// Ids are 1, 4 and 8, each a distinct power of two and not consecutive. Callers have to
        /// use these exact Id values; list positions 0, 1 and 2 do not match them.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveAdvanceInvoicePaymentAmounts()
        {
            return new List<TradeDictionaryElement>()
            {
                new TradeDictionaryElement
                {
                    Id = 1,
                    Title = "Kwota nierozliczona zaliczkami",
                    Shortcut = "Kwota nierozliczona zaliczkami",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 4,
                    Title = "Deklarowana kwota",
                    Shortcut = "Deklarowana kwota",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 8,
                    Title = "Wartość wybranych pozycji",
                    Shortcut = "Wartość wybranych pozycji",
                    IsActive = true
                }
            };
        }

        /// <summary>
        /// Ids 1, 2 and 4, so the third entry's Id (4) differs from its list index (2). Title and
        /// Shortcut hold the same text.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveAdvanceInvoiceDescriptionTypes()
        {
            return new List<TradeDictionaryElement>()
            {
                new TradeDictionaryElement
                {
                    Id = 1,
                    Title = "Zgodnie z pozycjami zamówienia",
                    Shortcut = "Zgodnie z pozycjami zamówienia",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 2,
                    Title = "Pozycje według stawek VAT",
                    Shortcut = "Pozycje według stawek VAT",
                    IsActive = true
                },
                new TradeDictionaryElement
                {
                    Id = 4,
                    Title = "Treść ogólna",
                    Shortcut = "Treść ogólna",
                    IsActive = true
                }
            };
        }

        /// <summary>
        /// Reads foreign order kinds and converts each one with KindToElement, which keeps only Id
        /// and CardName and marks every kind active.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveForeignOrderKinds()
        {
            return GetListCommand<DocumentKind>("SELECT * FROM hm.ForeignOrderKinds")
                .Select(KindToElement);
        }

        /// <summary>
        /// Reads the same hm.Registry table as RetrievePaymentRegistries, but through
        /// DepartmentPaymentRegistries with SELECT *. It keeps only Id, Code as Shortcut, Name as
        /// Description and RegistryType. Title, IsActive and UserHasAccess are not set here,
        /// whereas RetrievePaymentRegistries puts Name into Title.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDepartmentPaymentRegistries()
        {
            return GetListCommand<DepartmentPaymentRegistries>("SELECT * FROM hm.Registry")
                .Select(x => new TradeDictionaryElement
                             {
                                 Id = x.Id,
                                 Shortcut = x.Code,
                                 Description = x.Name,
                                 RegistryType = x.RegistryType
                             });
        }
        /// <summary>
        /// Descriptions for the FKS document type, read through the shared
        /// RetrieveDocumentDescriptions query.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSaleDocumentCorrectionDescriptions()
        {
            return RetrieveDocumentDescriptions(DocumentsTypesDescriptionsEnum.FKS);
        }

        /// <summary>
        /// Combines the descriptions of two document types and records their origin in IsRelease:
        /// WZM entries get true and PZM entries get false, with the WZM entries first.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInventoryDocumentDescriptions()
        {
            // ToList runs the deferred Select, so the IsRelease value set by ForEach stays on the
            // objects that are later returned. Setting it on the lazy sequence would be lost,
            // because the next enumeration would create new objects without the flag.
            var descriptionsWZM = RetrieveDocumentDescriptions(DocumentsTypesDescriptionsEnum.WZM).ToList();
            descriptionsWZM.ForEach(x => { x.IsRelease = true; });

            var descriptionsPZM = RetrieveDocumentDescriptions(DocumentsTypesDescriptionsEnum.PZM).ToList();
            descriptionsPZM.ForEach(x => { x.IsRelease = false; });

            // Union yields the WZM list first, then those PZM entries that the default equality of
            // TradeDictionaryElement does not treat as already yielded. It runs lazily, but both
            // inputs are already lists, so enumerating the result does not re-run the SQL.
            return descriptionsWZM.Union(descriptionsPZM);
        }
        /// <summary>
        /// Descriptions for the ZMO document type, read through the shared
        /// RetrieveDocumentDescriptions query.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveForeignOrderDescriptions()
        {
            return RetrieveDocumentDescriptions(DocumentsTypesDescriptionsEnum.ZMO);
        }

        /// <summary>
        /// Descriptions for the FVS document type, read through the shared
        /// RetrieveDocumentDescriptions query.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSaleDocumentDescriptions()
        {
            return RetrieveDocumentDescriptions(DocumentsTypesDescriptionsEnum.FVS);
        }

        /// <summary>
        /// Three fixed modes with Ids 0, 1 and 2. Shortcut holds a short lower-case label and Title
        /// the full sentence.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInventoryDocumentIssueModes()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Title = "Automatyczny tryb wystawiania dokumentów magazynowych",
                           Shortcut = "automatyczny",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "Półautomatyczny tryb wystawiania dokumentów magazynowych",
                           Shortcut = "półautomatyczny",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "Ręczny tryb wystawiania dokumentów magazynowych",
                           Shortcut = "ręczny",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Two fixed kinds, Ids 1 and 2. Title holds the full name and Shortcut the short form.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDiscountKinds()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "Rabat procentowy",
                           Shortcut = "Procentowy",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "Rabat kwotowy",
                           Shortcut = "Kwotowy",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Reads units of measure from the shared SSCommon element tables for one element kind,
        /// selected by the kind's Guid, through the UnitsOfMeasureElement model. Unlike the
        /// territorial queries, it uses a plain inner JOIN without DISTINCT or attribute lookups.
        /// It passes each element's Guid and Position through to the result.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveUnitOfMeasurements()
        {
            // Only elements whose kind has the matching Guid are returned; if no kind matches, the
            // query has no rows and the result is an empty list. The outer SELECT * over the
            // derived table s returns the inner columns unchanged.
            return GetListCommand<UnitsOfMeasureElement>(@"SELECT * FROM
								(SELECT e.[ElementId] as [Id]
									  , e.[Guid]
									  , e.[Active] as [IsActive]
									  , e.[Description]
									  , e.[Shortcut]
									  , e.[Position]
								  FROM[SSCommon].[STElementKinds] k
								  JOIN[SSCommon].[STElements] e ON e.[ElementKindId] = k.[ElementKindId]
								  where k.[Guid] = 'c4c56d52-bf50-4344-8b23-e7a41160dc06') s")
                .Select(x => new TradeDictionaryElement
                             {
                                 Id = x.Id,
                                 Guid = x.Guid,
                                 IsActive = x.IsActive,
                                 Description = x.Description,
                                 Shortcut = x.Shortcut,
                                 Position = x.Position
                             });
        }

        public IEnumerable<TradeDictionaryElement> RetrieveAddressCatalogs()
        {
            return new List<TradeDictionaryElement>();
        }

        /// <summary>
        /// Builds every permitted register and rate pair. Registers whose DictionaryId is not 0
        /// pair with each rate that is not NP, and registers whose DictionaryId is 0 pair with each
        /// NP rate. For example, registers A (DictionaryId 1) and B (DictionaryId 0) with rates r1
        /// and r2 (IsNp false) and r3 (IsNp true) give A/r1, A/r2 and B/r3. That is three elements,
        /// two of them with A's Id.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveVatRegistersWithRates()
        {
            // Both queries run once here, on each call of this method.
            var registers = RetrieveVatRegisters();
            // rates is a deferred Select over an already loaded list. The loop enumerates it once
            // per register, which re-creates the rate elements in memory but does not run the SQL
            // again.
            var rates = RetrieveVatRates();

            var resultList = new List<TradeDictionaryElement>();

            foreach (TradeDictionaryElement register in registers)
            {
                // The filter depends on the register only through whether DictionaryId is 0.
                // RetrieveVatRegisters copies Type into DictionaryId except for Type 181, which
                // becomes 1, so a register gets NP rates only when its Type is 0. A register with
                // no matching rates adds no element at all.
                var filteredRates = rates.Where(x => (!x.IsNp && register.DictionaryId != 0) || (x.IsNp && register.DictionaryId == 0));

                foreach (TradeDictionaryElement rate in filteredRates)
                {
                    // Id stays the register's Id, so the same Id repeats once for each matching
                    // rate. The rate Id goes into DictionaryId and replaces the register's own
                    // DictionaryId, which the result does not keep.
                    resultList.Add(new TradeDictionaryElement
                                   {
                                       Id = register.Id,
                                       Title = register.Title,
                                       Description = register.Description,
                                       Shortcut = register.Shortcut,
                                       IsActive = register.IsActive,
                                       RegistryType = register.RegistryType,
                                       DictionaryId = rate.Id,
                                       IsNp = rate.IsNp
                                   });
                }
            }

            return resultList;
        }

        /// <summary>
        /// Type is copied into RegistryType unchanged, while DictionaryId gets 1 for Type 181 and
        /// Type itself otherwise. For example, Type 181 gives DictionaryId 1, Type 0 gives 0 and
        /// Type 5 gives 5. RetrieveVatRegistersWithRates uses the split between 0 and non-zero
        /// values of this DictionaryId to choose rates.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveVatRegisters()
        {
            return GetListCommand<VatRegister>("SELECT * FROM hm.SaleVatRegisterView")
                .Select(v => new TradeDictionaryElement
                             {
                                 Id = v.Id,
                                 Title = v.Name,
                                 Description = v.Name,
                                 Shortcut = v.Code,
                                 IsActive = v.IsActive,
                                 RegistryType = v.Type,
                                 DictionaryId = v.Type == 181 ? 1 : v.Type
                             });
        }
        /// <summary>
        /// Two fixed options with Ids 0 and 1; Title and Shortcut are equal.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveCalculateVatMethods()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Title = "Iloczynowy",
                           Shortcut = "Iloczynowy",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "Sumacyjny",
                           Shortcut = "Sumacyjny",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Ids start at 1 (1 and 2), unlike RetrieveCalculateVatMethods, which starts at 0.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveRegisterMethods()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "Memoriałowo",
                           Shortcut = "Memoriałowo",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "Kasowo",
                           Shortcut = "Kasowo",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Four options with Ids 0 to 3. Shortcut is the lower-case form of Title, for example 'Ze
        /// stawką VAT' and 'ze stawką vat'.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveCorrectionTypes()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Title = "Z asortymentem",
                           Shortcut = "z asortymentem",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "Ze stawką VAT",
                           Shortcut = "ze stawką vat",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "Z dokumentu",
                           Shortcut = "z dokumentu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Title = "Wszystkie",
                           Shortcut = "wszystkie",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Ids 0 to 2, with Id 0 for 'Brak rezerwacji'. Shortcut is Title in lower case.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveReservationTypes()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Title = "Brak rezerwacji",
                           Shortcut = "brak rezerwacji",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "Ilościowa",
                           Shortcut = "ilościowa",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "Ze wskazaniem dostaw",
                           Shortcut = "ze wskazaniem dostaw",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Maps department rows. A null PaymentRegister becomes 0 through GetValueOrDefault before
        /// it is stored in RegistryType, whereas PaymentForm is copied as is into PaymentFormId.
        /// UserHasAccess is true for every department, as in RetrievePaymentRegistries.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDepartments()
        {
            return GetListCommand<Department>("SELECT * FROM hm.DepartmentView")
                .Select(dep => new TradeDictionaryElement
                {
                    Id = dep.Id,
                    IsActive = dep.IsActive,
                    Shortcut = dep.Shortcut,
                    Title = dep.Name,
                    RegistryType = dep.PaymentRegister.GetValueOrDefault(),
                    PaymentFormId = dep.PaymentForm,
                    UserHasAccess = true
                });
        }

        /// <summary>
        /// IsActive is taken only from the 128 bit of Flag, and the other bits are ignored. For
        /// example, Flag 130 (128 + 2) gives true, Flag 2 gives false and Flag 0 gives false. Name
        /// becomes Title and Shortcut is kept as is.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInventories()
        {
            return GetListCommand<Inventory>("SELECT * FROM hm.InventoryView")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Shortcut,
                                    Title = elem.Name,
                                    IsActive = (elem.Flag & 128) != 0
                                });
        }
        /// <summary>
        /// Fixed catalogue of document templates, listed in groups by DocumentTypeId: 100
        /// (IdZeroDocumentTemplateOffset) first, then 101, 102, 103, 104, 105 and 107. Template Ids
        /// and DocumentTypeId values are separate number spaces: template Id 101 is in the 100
        /// group, although 101 is also the DocumentTypeId of another group. Entries are listed by
        /// group, not by Id, and each entry's Shortcut repeats its Title.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDocumentTemplates()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           // The first group uses the constant by name, while the later groups
                           // write their DocumentTypeId values 101 to 107 as literals. A change to
                           // the constant therefore moves only the first group.
                           Id = 40,
                           Shortcut = "Faktura VAT",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura VAT",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 42,
                           Shortcut = "Rachunek uproszczony",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Rachunek uproszczony",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 50,
                           Shortcut = "Paragon",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Paragon",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 101,
                           Shortcut = "Faktura VAT w walucie",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura VAT w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 41,
                           Shortcut = "Faktura korygująca VAT",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura korygująca VAT",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 43,
                           Shortcut = "Rachunek korygujący VAT",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Rachunek korygujący VAT",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 51,
                           Shortcut = "Paragon korygujący",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Paragon korygujący",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 102,
                           Shortcut = "Faktura korygująca w walucie",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura korygująca w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 79,
                           Shortcut = "Rachunek",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Rachunek",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 46,
                           Shortcut = "Dokument eksportowy",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Dokument eksportowy",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 80,
                           Shortcut = "Rachunek korygujący",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Rachunek korygujący",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 45,
                           Shortcut = "Dokument eksportowy korygujący",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Dokument eksportowy korygujący",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 114,
                           Shortcut = "Wewnątrzwspólnotowa dostawa towaru",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Wewnątrzwspólnotowa dostawa towaru",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 120,
                           Shortcut = "Wewnątrzwspólnotowa dostawa korekta",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Wewnątrzwspólnotowa dostawa korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 116,
                           Shortcut = "Faktura wewnętrzna (sprzedaży)",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura wewnętrzna (sprzedaży)",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 118,
                           Shortcut = "Faktura korygująca wewnętrzna(sprzedaży)",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura korygująca wewnętrzna(sprzedaży)",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 126,
                           Shortcut = "Rachunek sprzedaży w walucie",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Rachunek sprzedaży w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 127,
                           Shortcut = "Rachunek sprzedaży w walucie korekta",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Rachunek sprzedaży w walucie korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 134,
                           Shortcut = "Kontrakt sprzedaży",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Kontrakt sprzedaży",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 135,
                           Shortcut = "Kontrakt sprzedaży korekta",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Kontrakt sprzedaży korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 150,
                           Shortcut = "Kontrakt sprzedaży w walucie",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Kontrakt sprzedaży w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 151,
                           Shortcut = "Kontrakt sprzedaży w walucie korekta",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Kontrakt sprzedaży w walucie korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 136,
                           Shortcut = "Zaliczka sprzedaży",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Zaliczka sprzedaży",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 137,
                           Shortcut = "Zaliczka sprzedaży korekta",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Zaliczka sprzedaży korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 152,
                           Shortcut = "Zaliczka sprzedaży w walucie",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Zaliczka sprzedaży w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 153,
                           Shortcut = "Zaliczka sprzedaży w walucie korekta",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Zaliczka sprzedaży w walucie korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 125,
                           Shortcut = "Faktura marża korekta XML",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura marża korekta XML",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 124,
                           Shortcut = "Faktura marża",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Faktura marża",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 154,
                           Shortcut = "Raport okresowy",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Raport okresowy",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 155,
                           Shortcut = "Raport okresowy dla korekt",
                           DocumentTypeId = IdZeroDocumentTemplateOffset,
                           Title = "Raport okresowy dla korekt",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 68,
                           Shortcut = "Faktura VAT zakupu",
                           DocumentTypeId = 101,
                           Title = "Faktura VAT zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 70,
                           Shortcut = "Rachunek uproszczony zakupu",
                           DocumentTypeId = 101,
                           Title = "Rachunek uproszczony zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 99,
                           Shortcut = "Faktura VAT RR",
                           DocumentTypeId = 101,
                           Title = "Faktura VAT RR",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 106,
                           Shortcut = "Faktura VAT MP",
                           DocumentTypeId = 101,
                           Title = "Faktura VAT MP",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 69,
                           Shortcut = "Faktura korygująca VAT zakupu",
                           DocumentTypeId = 101,
                           Title = "Faktura korygująca VAT zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 71,
                           Shortcut = "Rachunek korygujący VAT zakupu",
                           DocumentTypeId = 101,
                           Title = "Rachunek korygujący VAT zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 100,
                           Shortcut = "Faktura korygująca VAT RR",
                           DocumentTypeId = 101,
                           Title = "Faktura korygująca VAT RR",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 107,
                           Shortcut = "Faktura korygująca VAT MP",
                           DocumentTypeId = 101,
                           Title = "Faktura korygująca VAT MP",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 97,
                           Shortcut = "Rachunek zakupu",
                           DocumentTypeId = 101,
                           Title = "Rachunek zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 72,
                           Shortcut = "Dokument importowy",
                           DocumentTypeId = 101,
                           Title = "Dokument importowy",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 98,
                           Shortcut = "Rachunek korygujący zakupu",
                           DocumentTypeId = 101,
                           Title = "Rachunek korygujący zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 73,
                           Shortcut = "Dokument importowy korygujący",
                           DocumentTypeId = 101,
                           Title = "Dokument importowy korygujący",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 128,
                           Shortcut = "Faktura zaliczkowa zakupu",
                           DocumentTypeId = 101,
                           Title = "Faktura zaliczkowa zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 113,
                           Shortcut = "Faktura korygująca zaliczkowa zakupu",
                           DocumentTypeId = 101,
                           Title = "Faktura korygująca zaliczkowa zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 115,
                           Shortcut = "Faktura nabycia",
                           DocumentTypeId = 101,
                           Title = "Faktura nabycia",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 121,
                           Shortcut = "Faktura nabycia korekta",
                           DocumentTypeId = 101,
                           Title = "Faktura nabycia korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 117,
                           Shortcut = "Faktura wewnętrzna (zakupu)",
                           DocumentTypeId = 101,
                           Title = "Faktura wewnętrzna (zakupu)",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 119,
                           Shortcut = "Faktura korygująca wewnętrzna (zakupu)",
                           DocumentTypeId = 101,
                           Title = "Faktura korygująca wewnętrzna (zakupu)",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 138,
                           Shortcut = "Faktura VAT zakupu w walucie",
                           DocumentTypeId = 101,
                           Title = "Faktura VAT zakupu w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 139,
                           Shortcut = "Faktura VAT zakupu w walucie - korekta",
                           DocumentTypeId = 101,
                           Title = "Faktura VAT zakupu w walucie - korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 74,
                           Shortcut = "Przychód wewnętrzny",
                           DocumentTypeId = 102,
                           Title = "Przychód wewnętrzny",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 76,
                           Shortcut = "Rozchód wewnętrzny",
                           DocumentTypeId = 102,
                           Title = "Rozchód wewnętrzny",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 82,
                           Shortcut = "Przesunięcie MM+",
                           DocumentTypeId = 102,
                           Title = "Przesunięcie MM+",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 84,
                           Shortcut = "Przesunięcie MM-",
                           DocumentTypeId = 102,
                           Title = "Przesunięcie MM-",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 90,
                           Shortcut = "Korekta wartości magazynu",
                           DocumentTypeId = 102,
                           Title = "Korekta wartości magazynu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 91,
                           Shortcut = "Przecena wartości magazynu",
                           DocumentTypeId = 102,
                           Title = "Przecena wartości magazynu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 75,
                           Shortcut = "Przychód wewnętrzny korekta",
                           DocumentTypeId = 102,
                           Title = "Przychód wewnętrzny korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 77,
                           Shortcut = "Rozchód wewnętrzny korekta",
                           DocumentTypeId = 102,
                           Title = "Rozchód wewnętrzny korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 83,
                           Shortcut = "Przesunięcie MM+ korekta",
                           DocumentTypeId = 102,
                           Title = "Przesunięcie MM+ korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 85,
                           Shortcut = "Przesunięcie MM- korekta",
                           DocumentTypeId = 102,
                           Title = "Przesunięcie MM- korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 78,
                           Shortcut = "Wydanie z magazynu",
                           DocumentTypeId = 102,
                           Title = "Wydanie z magazynu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 89,
                           Shortcut = "Przyjęcie do magazynu",
                           DocumentTypeId = 102,
                           Title = "Przyjęcie do magazynu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 88,
                           Shortcut = "Wydanie z magazynu korekta",
                           DocumentTypeId = 102,
                           Title = "Wydanie z magazynu korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 81,
                           Shortcut = "Przyjęcie do magazynu korekta",
                           DocumentTypeId = 102,
                           Title = "Przyjęcie do magazynu korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 129,
                           Shortcut = "Wydanie do produkcji",
                           DocumentTypeId = 102,
                           Title = "Wydanie do produkcji",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 130,
                           Shortcut = "Wydanie do produkcji korekta",
                           DocumentTypeId = 102,
                           Title = "Wydanie do produkcji korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 131,
                           Shortcut = "Przyjęcie z produkcji",
                           DocumentTypeId = 102,
                           Title = "Przyjęcie z produkcji",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 132,
                           Shortcut = "Przyjęcie z produkcji korekta",
                           DocumentTypeId = 102,
                           Title = "Przyjęcie z produkcji korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 60,
                           Shortcut = "Wpłata gotówkowa",
                           DocumentTypeId = 103,
                           Title = "Wpłata gotówkowa",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 61,
                           Shortcut = "Wypłata gotówkowa",
                           DocumentTypeId = 103,
                           Title = "Wypłata gotówkowa",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 62,
                           Shortcut = "Wpłata bankowa",
                           DocumentTypeId = 103,
                           Title = "Wpłata bankowa",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 63,
                           Shortcut = "Wypłata bankowa",
                           DocumentTypeId = 103,
                           Title = "Wypłata bankowa",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 64,
                           Shortcut = "Wpłata inna",
                           DocumentTypeId = 103,
                           Title = "Wpłata inna",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 65,
                           Shortcut = "Wypłata inna",
                           DocumentTypeId = 103,
                           Title = "Wypłata inna",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 66,
                           Shortcut = "Wpłata wewnętrzna",
                           DocumentTypeId = 103,
                           Title = "Wpłata wewnętrzna",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 67,
                           Shortcut = "Wypłata wewnętrzna",
                           DocumentTypeId = 103,
                           Title = "Wypłata wewnętrzna",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 58,
                           Shortcut = "Należność",
                           DocumentTypeId = 103,
                           Title = "Należność",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 59,
                           Shortcut = "Zobowiązanie",
                           DocumentTypeId = 103,
                           Title = "Zobowiązanie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 110,
                           Shortcut = "Raport płatności",
                           DocumentTypeId = 103,
                           Title = "Raport płatności",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 86,
                           Shortcut = "Zamówienie obce",
                           DocumentTypeId = 104,
                           Title = "Zamówienie obce",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 103,
                           Shortcut = "Zamówienie obce w walucie",
                           DocumentTypeId = 104,
                           Title = "Zamówienie obce w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 87,
                           Shortcut = "Zamówienie własne",
                           DocumentTypeId = 105,
                           Title = "Zamówienie własne",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 104,
                           Shortcut = "Zamówienie własne w walucie",
                           DocumentTypeId = 105,
                           Title = "Zamówienie własne w walucie",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 111,
                           Shortcut = "Kontrakt zakupu",
                           DocumentTypeId = 105,
                           Title = "Kontrakt zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 123,
                           Shortcut = "Kontrakt zaliczkowy zakupu korekta",
                           DocumentTypeId = 105,
                           Title = "Kontrakt zaliczkowy zakupu korekta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 133,
                           Shortcut = "Zlecenie produkcyjne",
                           DocumentTypeId = 107,
                           Title = "Zlecenie produkcyjne",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Seven base types with Ids 0 to 5 and 7; there is no Id 6. Adding 100 to an Id gives the
        /// DocumentTypeId of the matching group in RetrieveDocumentTemplates. For example, Id 3,
        /// 'Dokumenty płatności', matches DocumentTypeId 103 on templates such as 'Wpłata
        /// gotówkowa'.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDocumentBaseTypes()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Shortcut = "Dokumenty sprzedaży",
                           Title = "Dokumenty sprzedaży",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Shortcut = "Dokumenty zakupu",
                           Title = "Dokumenty zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Shortcut = "Dokumenty magazynowe",
                           Title = "Dokumenty magazynowe",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Shortcut = "Dokumenty płatności",
                           Title = "Dokumenty płatności",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 4,
                           Shortcut = "Zamówienia obce",
                           Title = "Zamówienia obce",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 5,
                           Shortcut = "Zamówienia własne",
                           Title = "Zamówienia własne",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 7,
                           Shortcut = "Zlecenia",
                           Title = "Zlecenia",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Inventory document kinds, each converted by KindToElement, so only Id and CardName are
        /// kept and every kind is active.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInventoryDocumentKinds()
        {
            return GetListCommand<DocumentKind>("SELECT * FROM hm.InventoryDocumentKinds")
                .Select(KindToElement);
        }
        /// <summary>
        /// Sale document kinds, converted the same way as the inventory and foreign order kinds.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSaleDocumentKinds()
        {
            return GetListCommand<DocumentKind>("SELECT * FROM hm.SaleDocumentKinds")
                .Select(KindToElement);
        }

        /// <summary>
        /// Uses the same 128-bit test as RetrieveInventories to decide IsActive, so Flag 128 or any
        /// value containing that bit counts as active. The Shortcut value fills both Shortcut and
        /// Title.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveProductPosingParameters()
        {
            return GetListCommand<PostingParameter>("SELECT * FROM hm.SK")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Shortcut,
                                    Title = elem.Shortcut,
                                    IsActive = (elem.Flag & 128) != 0
                                });
        }

        /// <summary>
        /// Six token entries with Ids 1 to 6. '#s' and '#S', and likewise '#s+' and '#S+', differ
        /// only in letter case, so any lookup by Shortcut has to be case-sensitive to tell them
        /// apart. The '+' variants repeat the base token's Title with an added condition.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveFiscalNameKinds()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Shortcut = "#K",
                           Title = "Kod towaru",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Shortcut = "#N",
                           Title = "Nazwa towaru",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Shortcut = "#s",
                           Title = "Nazwa stawki VAT",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 4,
                           Shortcut = "#s+",
                           Title = "Nazwa stawki VAT (tylko gdy stawka VAT inna niż w definicji towaru)",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 5,
                           Shortcut = "#S",
                           Title = "Opis stawki VAT",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 6,
                           Shortcut = "#S+",
                           Title = "Opis stawki VAT (tylko gdy stawka VAT inna niż w definicji towaru)",
                           IsActive = true
                       }
                   };
        }

        public IEnumerable<TradeDictionaryElement> RetrieveDocumentTypes()
        {
            return new List<TradeDictionaryElement>();
        }

        /// <summary>
        /// Loads document types and numerations with two separate queries, then builds one element
        /// per numeration. Each element is labelled with the Code of the document type whose Id
        /// equals the numeration's DocumentTypeId. The result keeps the order of the hm.sd rows and
        /// stores the numeration's own Active value in IsActive.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDocumentNumerations()
        {
            // Document types are loaded once, before the loop, so every numeration is matched in
            // memory. FirstOrDefault scans that list linearly, so the work grows with the number
            // of numerations times the number of document types.
            var documentTypes = GetListCommand<DocumentType>("SELECT * FROM hm.td");
            // Both lists are loaded in full; no filter limits the numerations to active ones.
            var docNumerations = GetListCommand<DocumentNumeration>("SELECT * FROM hm.sd");

            var result = new List<TradeDictionaryElement>();

            foreach (var numeration in docNumerations)
            {
                // Only Id, Shortcut, DocumentTypeShortcut and IsActive are set; Title stays unset.
                result.Add(new TradeDictionaryElement
                {
                    Id = numeration.Id,
                    Shortcut = numeration.Shortcut,
                    DocumentTypeShortcut = documentTypes.FirstOrDefault(c => c.Id == numeration.DocumentTypeId).Code,
                    IsActive = numeration.Active
                });
            }

            return result;
        }

        /// <summary>
        /// Returns every currency rate dated on or after the day two years before today, each
        /// labelled with its currency's Shortcut and marked active. Currencies and rates come from
        /// two queries and are joined in memory, giving one element per rate in the order of the
        /// rate rows.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveCurrencyRates()
        {
            // DateTime.Now reads the server's local clock, and AddYears(-2) keeps the day and
            // month while moving back two years. Below, .Date drops the time of day, so the
            // cut-off is midnight of that day.
            var date = DateTime.Now.AddYears(-2);

            var currencies = GetListCommand<Currency>("SELECT * FROM hm.Currency");
            // The cut-off is written into the SQL text as a 'yyyy-MM-dd' literal. The hyphens are
            // literal characters in the format string, so the text does not depend on the
            // culture's date separator. Rates dated on the cut-off day itself are included because
            // the comparison is >=.
            var rates = GetListCommand<CurrencyRate>($"SELECT * FROM hm.CurrencyRate WHERE Date >= '{date.Date:yyyy-MM-dd}'");

            var result = new List<TradeDictionaryElement>();

            foreach (var elem in rates)
            {
                // CurrencyValue carries the rate's value and CurrencyDate its date. Shortcut is
                // found for each rate by a linear FirstOrDefault over the currency list loaded
                // above.
                result.Add(new TradeDictionaryElement
                           {
                               Id = elem.Id,
                               CurrencyId = elem.CurrencyId,
                               CurrencyDate = elem.Date,
                               CurrencyValue = elem.Value,
                               Shortcut = currencies.FirstOrDefault(c => c.Id == elem.CurrencyId).Shortcut,
                               IsActive = true
                           });
            }

            return result;
        }
        /// <summary>
        /// Listed in display order, not Id order: the Ids run 0, 3, 1, 4, 2. A caller that needs Id
        /// order has to sort. Title and Shortcut are equal.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveProductTypes()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Title = "artykuł",
                           Shortcut = "artykuł",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Title = "komplet",
                           Shortcut = "komplet",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "usługa",
                           Shortcut = "usługa",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 4,
                           Title = "usługa marża",
                           Shortcut = "usługa marża",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "zestaw",
                           Shortcut = "zestaw",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Ids are 0, 2, 3, 4 and 5; there is no Id 1. Title and Shortcut carry the same sentence.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSalePriceTranslations()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Title = "cena zakupu i cena bazowa nie są uzgadniane",
                           Shortcut = "cena zakupu i cena bazowa nie są uzgadniane",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "automatycznie przy każdej zmianie ceny zakupu",
                           Shortcut = "automatycznie przy każdej zmianie ceny zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Title = "automatyczne gdy cena zakupu większa od ceny bazowej",
                           Shortcut = "automatyczne gdy cena zakupu większa od ceny bazowej",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 4,
                           Title = "ręcznie przy każdej zmianie ceny zakupu",
                           Shortcut = "ręcznie przy każdej zmianie ceny zakupu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 5,
                           Title = "ręcznie gdy cena zakupu większa od ceny bazowej",
                           Shortcut = "ręcznie gdy cena zakupu większa od ceny bazowej",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// Ordered from the finest to the coarsest step shown in Title, from 0,0001 up to 100,00,
        /// while the Ids run 52, 51, 0, 1, 2, 3, 4, so Id order is not step order. For example, Id
        /// 0 is the 0,01 step and Id 52 is 0,0001. The Titles use a decimal comma.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrievePriceRoundings()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 52,
                           Title = "0,0001",
                           Shortcut = "0,0001",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 51,
                           Title = "0,001",
                           Shortcut = "0,001",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 0,
                           Title = "0,01",
                           Shortcut = "0,01",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Title = "0,1",
                           Shortcut = "0,1",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Title = "1,00",
                           Shortcut = "1,00",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Title = "10,00",
                           Shortcut = "10,00",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 4,
                           Title = "100,00",
                           Shortcut = "100,00",
                           IsActive = true
                       }
                   };
        }

        public IEnumerable<TradeDictionaryElement> RetrieveUnitTypes()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           // Ids count down from 254 to 252. Each entry also gets a fixed Guid,
                           // parsed from its string literal on every call.
                           Id = 254,
                           Title = "Ewidencyjna",
                           Shortcut = "Ewidencyjna",
                           IsActive = true,
                           Guid = new Guid("00000000-0000-0000-0000-000000000000")
                       },
                       new TradeDictionaryElement
                       {
                           Id = 253,
                           Title = "Dodatkowa1",
                           Shortcut = "Dodatkowa1",
                           IsActive = true,
                           Guid = new Guid("11111111-1111-1111-1111-111111111111")
                       },
                       new TradeDictionaryElement
                       {
                           Id = 252,
                           Title = "Dodatkowa2",
                           Shortcut = "Dodatkowa2",
                           IsActive = true,
                           Guid = new Guid("22222222-2222-2222-2222-222222222222")
                       }
                   };
        }

        /// <summary>
        /// Only Id, Shortcut and IsActive are mapped, so Title stays unset for product kinds.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveProductKinds()
        {
            return GetListCommand<ProductKind>("SELECT * FROM hm.ProductKind")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Shortcut,
                                    IsActive = elem.IsActive
                                });
        }

        /// <summary>
        /// Fourteen numbering tokens with Ids 1 to 14. Several pairs differ only in letter case:
        /// '#d' and '#D', '#m' and '#M', '#r' and '#R', '#q' and '#Q', and '#w' and '#W'.
        /// Comparisons on Shortcut therefore have to stay case-sensitive.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveDeliveryTemplateKinds()
        {
            return new List<TradeDictionaryElement>()
                   {
                       new TradeDictionaryElement
                       {
                           Id = 1,
                           Shortcut = "#n",
                           Title = "Numer kolejny",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 2,
                           Shortcut = "#d",
                           Title = "Dzień miesiąca",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 3,
                           Shortcut = "#D",
                           Title = "Dwucyfrowy dzień miesiąca",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 4,
                           Shortcut = "#m",
                           Title = "Numer miesiąca",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 5,
                           Shortcut = "#M",
                           Title = "Dwucyfrowy numer miesiąca",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 6,
                           Shortcut = "#r",
                           Title = "Dwucyfrowy numer roku",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 7,
                           Shortcut = "#R",
                           Title = "Czterocyfrowy numer roku",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 8,
                           Shortcut = "#u",
                           Title = "Skrót użytkownika",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 9,
                           Shortcut = "#q",
                           Title = "Dzień roku",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 10,
                           Shortcut = "#Q",
                           Title = "Trzycyfrowy dzień roku",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 11,
                           Shortcut = "#w",
                           Title = "ID działu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 12,
                           Shortcut = "#W",
                           Title = "Kod działu",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 13,
                           Shortcut = "#k",
                           Title = "ID FK kontrahenta",
                           IsActive = true
                       },
                       new TradeDictionaryElement
                       {
                           Id = 14,
                           Shortcut = "#c",
                           Title = "Waluta",
                           IsActive = true
                       }
                   };
        }

        /// <summary>
        /// IsActive comes from the VatRate.ActiveFlag bit of Flag. Missing validity bounds are
        /// widened: a null DateFrom becomes DateTime.MinValue and a null DateTo becomes
        /// DateTime.MaxValue. A check of the form DateFrom &lt;= day &lt;= DateTo therefore holds
        /// for every day when both bounds are null. Value goes into CurrencyValue, Name into
        /// Shortcut and Description into Title, and IsZero is true only for rates of type
        /// STVAT_ZEROWA.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveVatRates()
        {
            return GetListCommand<VatRate>("SELECT * FROM hm.VatRate")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Name,
                                    Title = elem.Description,
                                    CurrencyValue = elem.Value,
                                    IsActive = (elem.Flag & VatRate.ActiveFlag) != 0,
                                    DateFrom = elem.DateFrom ?? DateTime.MinValue,
                                    DateTo = elem.DateTo ?? DateTime.MaxValue,
                                    IsNp = elem.IsNP,
                                    IsZero = (elem.Type == VatRateType.STVAT_ZEROWA)
                                });
        }

        /// <summary>
        /// Foreign order catalogs, converted by CatalogToElement, so Position holds each catalog's
        /// ParentId.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveForeignOrderCatalogs()
        {
            return GetListCommand<CardIndexCatalog>("SELECT * FROM hm.ForeignOrderCatalogs")
                .Select(CatalogToElement);
        }

        /// <summary>
        /// Inventory document catalogs, in the same shape as the other catalog lists.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveInventoryDocumentCatalogs()
        {
            return GetListCommand<CardIndexCatalog>("SELECT * FROM hm.InventoryDocumentCatalogs")
                .Select(CatalogToElement);
        }
        /// <summary>
        /// Sale document catalogs, in the same shape as the other catalog lists.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveSaleDocumentCatalogs()
        {
            return GetListCommand<CardIndexCatalog>("SELECT * FROM hm.SaleDocumentCatalogs")
                .Select(CatalogToElement);
        }

        /// <summary>
        /// Product catalogs, in the same shape as the other catalog lists.
        /// </summary>
        public IEnumerable<TradeDictionaryElement> RetrieveProductCatalogs()
        {
            return GetListCommand<CardIndexCatalog>("SELECT * FROM hm.ProductCatalog")
                .Select(CatalogToElement);
        }

        /// <summary>
        /// Shared by the Retrieve...Descriptions methods above. It casts the enum value to short
        /// and writes its decimal digits into the WHERE clause, so an enum value of 3 gives 'WHERE
        /// IdDocumentType = 3'. The description text fills both Shortcut and Title, and every entry
        /// is marked active.
        /// </summary>
        private IEnumerable<TradeDictionaryElement> RetrieveDocumentDescriptions(DocumentsTypesDescriptionsEnum documentType)
        {
            return GetListCommand<DocumentsTypesDescription>($"SELECT * FROM hm.DocumentsTypesDescriptionsView WHERE IdDocumentType = {(short)documentType}")
                .Select(elem => new TradeDictionaryElement
                                {
                                    Id = elem.Id,
                                    Shortcut = elem.Description,
                                    Title = elem.Description,
                                    IsActive = true
                                });
        }

        /// <summary>
        /// Runs one SQL command, takes the table named 'A' from the returned data set and builds a
        /// List&lt;T&gt; by calling CreateAndLoad on each row in order. The list is complete before
        /// the data set is disposed, so the deferred Select calls in the public methods work on
        /// loaded objects, not on the data set. When the data set is null, or its row collection is
        /// null, the method returns null rather than an empty list; a query with zero rows gives an
        /// empty list.
        /// </summary>
        private List<T> GetListCommand<T>(string command)
        {
            var result = new List<T>();
            // 'A' names the table inside the data set, and the same name is read back below. The
            // using declaration disposes the data set when the method returns, after all rows have
            // been copied into result.
            using var ds = SQLHelper.GetDataSetCommand(command, "A");
            if (ds?.Tables["A"].Rows == null)
            {
                return null;
            }

            foreach (DataRow row in ds.Tables["A"].Rows)
            {
                // CreateAndLoad, inherited from the base adapter, builds a T from the row. Rows
                // are added in the order the data set holds them, which is the order the SQL
                // returned.
                result.Add(CreateAndLoad<T>(row));
            }

            return result;
        }
        /// <summary>
        /// Stores ParentId in Position, so for catalogs Position holds the parent catalog's Id
        /// rather than a sort position. Every catalog is marked active, and no Shortcut is set.
        /// </summary>
        private TradeDictionaryElement CatalogToElement(CardIndexCatalog elem)
        {
            return new TradeDictionaryElement
            {
                Id = elem.Id,
                Position = elem.ParentId,
                Title = elem.Name,
                IsActive = true
            };
        }


        /// <summary>
        /// CardName becomes Shortcut. Title is left unset, and every kind is marked active
        /// regardless of its stored state.
        /// </summary>
        private TradeDictionaryElement KindToElement(DocumentKind elem)
        {
            return new TradeDictionaryElement
            {
                Id = elem.Id,
                Shortcut = elem.CardName,
                IsActive = true
            };
        }
    }
}
