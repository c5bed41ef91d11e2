/*
 * Downloads exchange rate tables from the NBP public API and writes them into the database through
 * CurrencyExchangeServiceDbContext. UpdateCurrencyExchangeFromNbpAsync drives the sequence. It
 * reads import settings from IniFile rows and fetches the tables for yesterday through today. It
 * can then add HmTw rows for codes not yet present, and it updates or inserts HmCn price rows per
 * code and date while resetting their Aktywna flags. When defaultExchangeRatePriority is set,
 * default rates from IDefaultExchangeUpdateService replace NBP values in newly inserted rows and
 * become today's rows for codes absent from the download. All steps share the one context, and the
 * writing steps each call SaveChangesAsync separately.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Lorvomex.WebApi.CurrencyExchange.Shared.DbContext;
using Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models.DbModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models.Services
{
    public class CurrencyExchangeUpdateService : ICurrencyExchangeUpdateService
    {
        /// <summary>
        /// Base address used when no settings provider is given or it returns null for
        /// NbpCurrencyRatesUrl.
        /// </summary>
        private const string nbpCurrencyRatesUrl = "https://api.nbp.pl/api/exchangerates/tables";

        private readonly CurrencyExchangeServiceDbContext _context;
        private readonly IDefaultExchangeUpdateService _defaultExchangeUpdateService;

        private readonly Microsoft.Extensions.Logging.ILogger _logger;
        private readonly string _nbpCurrencyRatesUrl;

        public CurrencyExchangeUpdateService(CurrencyExchangeServiceDbContext context, IDefaultExchangeUpdateService defaultExchangeUpdateService, PrilaDex.WebAPI.Base.Interfaces.ISettingsProvider settingsProvider = null)
        {
            _context = context;
            _defaultExchangeUpdateService = defaultExchangeUpdateService;
            // The optional provider lets configuration replace the base address; a null provider
            // or null value falls back to the constant.
            _nbpCurrencyRatesUrl = settingsProvider?.GetString("NbpCurrencyRatesUrl") ?? nbpCurrencyRatesUrl;
        }

        // Usługa aktualizująca kursy walut
        public async Task<bool> UpdateCurrencyExchangeFromNbpAsync(CancellationToken cancellationToken, bool defaultExchangeRatePriority = false)
        {
            // Any exception from settings, HTTP, JSON or database work ends in false; changes
            // already saved by an earlier step, such as new HmTw rows, stay in the database.
            try
            {
                /* 1. Pobieramy ustawienia dotyczące aktualizacji z bazy */
                var currencyExchangeParams = await GetCurrencyRateSettingsAsync(cancellationToken);

                /* 2. Pobieramy obecne kursy walut z serwisu Nbp */
                var downloadedNbpCurrencyRates = await GetNbpCurrencyRatesAsync(currencyExchangeParams, cancellationToken);
                // A null result also comes back when cancellation was requested before the
                // download, so cancellation at that point reports false.
                if (downloadedNbpCurrencyRates == null || !downloadedNbpCurrencyRates.Any())
                    return false;

                /* 3. Jeżeli ma nastąpić dodanie nowych walut do bazy */
                await AddNewCurrencyRatesAsync(downloadedNbpCurrencyRates, currencyExchangeParams, cancellationToken);

                /* 4. Dodajemy / aktualizujemy kursy walut na podstawie pliku p
                 owiązującego z serwisu (tabela, data)*/
                await UpdateCurrencyRatesAsync(downloadedNbpCurrencyRates, currencyExchangeParams, cancellationToken, defaultExchangeRatePriority);

                /* 5. Pobieramy i wykorzystujemy definiowane ręcznie kursy walut. Nadmiarowe zapisy po poprzednim dniu oznaczamy Aktywna = 0 */
                /* 5.1 Aktualizujemy kursy walut dla walut z NBP, które mają opcję "Kurs domyślny" w widoku "Kursy walut" */
                if (defaultExchangeRatePriority)
                {
                    // Only codes from the first downloaded table are passed, so defaults are
                    // applied here just for codes NBP did not return; codes NBP did return get
                    // their defaults in UpdateCurrencyRatesAsync.
                    await IncludeDailyCustomDefaultExchangeRatesAsync(downloadedNbpCurrencyRates.FirstOrDefault()?.Rates.Select(r => r.Code), cancellationToken);
                }

                // True is returned even when cancellation made a later step return early without
                // finishing.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /* Pobranie obecnych kursów walut z serwisu Nbp w formacie Json */
        private async Task<IEnumerable<ImportedCurrencyInfo>> GetNbpCurrencyRatesAsync(CurrencyExchangeParams currencyExchangeParams, CancellationToken cancellationToken)
        {
            // Null here makes the caller return false.
            if (cancellationToken.IsCancellationRequested)
                return null;

            // The client lives only for this request and is disposed when the block ends.
            using (var client = new HttpClient())
            {
                string queryString = CreateQueryString(currencyExchangeParams);
                var response = await client.GetAsync(queryString);
                // A non-success status throws, which the caller's catch turns into false.
                response.EnsureSuccessStatusCode();

                // The body is a JSON array with one table per published day in the requested
                // range, which is why later steps loop over several tables.
                return JsonConvert.DeserializeObject<IEnumerable<ImportedCurrencyInfo>>(
                    await response.Content.ReadAsStringAsync());
            }
        }

        private async Task AddNewCurrencyRatesAsync(IEnumerable<ImportedCurrencyInfo> downloadedNbpCurrencyRates, CurrencyExchangeParams queryParams, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return;

            // Nothing is added unless the DodajWalute setting equals "1".
            if (!queryParams.AddNewCurrencies)
                return;

            // This stays a database query; the Any inside the Where below runs it once for each
            // downloaded rate.
            var dbCurrencyRates = _context.Tw.Where(t => t.Typ == 109);
            // Only the first table's codes are checked. The result is lazy, so it is evaluated at
            // the Any check and again when the rows are added.
            var newCurrencyRates = downloadedNbpCurrencyRates.FirstOrDefault()?.Rates
                    .Where(r => !dbCurrencyRates.Any(curr => curr.Kod == r.Code));
            if (newCurrencyRates != null && newCurrencyRates.Any())
            {
                // NewTW gives every new row Typ 109, which is what later lookups by Typ and Kod
                // rely on.
                var newCurrencies = newCurrencyRates.Select(n => NewTW(n.Code, n.Currency));

                // Saved right away, so these rows persist even if the rate update later fails.
                await _context.AddRangeAsync(newCurrencies);
                await _context.SaveChangesAsync();
            }
        }

        /* Aktualizacja kursów w bazie */
        private async Task UpdateCurrencyRatesAsync(IEnumerable<ImportedCurrencyInfo> downloadedNbpCurrencyRates, CurrencyExchangeParams currencyExchangeParams, CancellationToken cancellationToken, bool defaultExchangeRatePriority = false)
        {
            // Codes are matched against the first table only; later tables are written just for
            // codes found in this match.
            var firstDownloadedCurrencyRateToCompare = downloadedNbpCurrencyRates.FirstOrDefault();
            if (firstDownloadedCurrencyRateToCompare == null)
                return;

            // HM.CN kursy walut
            var currencyRatesToUpdate = _context.Cn.Include(d => d.HmTw).Where(c => c.Typ == 13)
                .ToList()
                .Where(c => firstDownloadedCurrencyRateToCompare.Rates.Any(r => r.Code == c.HmTw.Kod))
                .ToList();

            // Without at least one matching stored row nothing is deactivated or written.
            if (!currencyRatesToUpdate.Any())
                return;
           
            /* 2. Ustawiamy Aktywna = 0 dla wszystkich aktywnych rekordów */
            var activeCurrencyRates = currencyRatesToUpdate.Where(c => c.Aktywna == 1).ToList();
            // Every matched active row is switched off first, and rows whose date still passes
            // IsLastDate are switched back on below. After the save, only recent dates stay
            // active; nothing is persisted until the save at the end.
            activeCurrencyRates.ForEach(a => a.Aktywna = 0);
            _context.UpdateRange(activeCurrencyRates);

            foreach (var downloadedCurrencyRate in downloadedNbpCurrencyRates)
            {
                if (cancellationToken.IsCancellationRequested)
                    return;

                // Table C rows are dated by TradingDate; tables A and B use EffectiveDate.
                var exchangeDate = currencyExchangeParams.Table.ToUpper() == "C" ? downloadedCurrencyRate.TradingDate : downloadedCurrencyRate.EffectiveDate;

                var downloadedCurrencyRatesToUpdate = downloadedCurrencyRate.Rates
                    .Where(r => currencyRatesToUpdate.Any(c => c.HmTw.Kod == r.Code));

                foreach (var downloadedRate in downloadedCurrencyRatesToUpdate)
                {
                    // Apostrophes are removed from the downloaded currency name in place.
                    downloadedRate.Currency = downloadedRate.Currency.Replace("'", "");

                    // Kurs z bazy
                    var currencyRateDb = currencyRatesToUpdate.SingleOrDefault(c => c.HmTw.Kod == downloadedRate.Code && c.DataStart == exchangeDate);
                    // Obliczamy wartość waluty
                    var currencyRateValue = CalculateCurrencyValue(downloadedCurrencyRate.Table, downloadedRate); 

                    // Już istnieje taki kurs walut
                    if (currencyRateDb != null)
                    {
                        // Aktywujemy zaimportowany aktualny kurs
                        if (IsLastDate(currencyRateDb.DataStart.Value))
                        {
                            // An existing row for yesterday or today becomes active again after
                            // the blanket reset above.
                            currencyRateDb.Aktywna = 1;
                            _context.Update(currencyRateDb);
                        }

                        // Dodatkowa możliwość to nadpisanie kursu walut w aktywnym kursie kolekcji kursów w bazie
                        if (currencyExchangeParams.ReplaceCurrencies && currencyRateDb.Cena != currencyRateValue)
                        {
                            // The stored price is overwritten only when the NadpiszWaluty setting
                            // equals "1" and the value differs.
                            currencyRateDb.Cena = currencyRateValue;
                            _context.Update(currencyRateDb);
                        }
                    }
                    else // dodajemy kurs waluty
                    {
                        // Waluta z bazy
                        var currencyRateDef = _context.Tw.SingleOrDefault(c => c.Typ == 109 && c.Kod == downloadedRate.Code);
                        // Sww takes the number of the table being processed. With several tables
                        // it ends with the number of the last one inserted for that code.
                        if (currencyRateDef != null && currencyRateDef.Sww != downloadedCurrencyRate.No)
                        {
                            // Only changed when different, so unchanged rows are not marked for
                            // update.
                            currencyRateDef.Sww = downloadedCurrencyRate.No;
                            _context.Update(currencyRateDef);
                        }

                        // The default rate replaces the NBP value only for rows inserted here;
                        // existing rows keep or receive the NBP value.
                        var rateValueToSave = defaultExchangeRatePriority
                            ? await TryGetDefaultExchangeRateAsync(downloadedRate.Code, currencyRateValue, cancellationToken) : currencyRateValue;

                        // Dodajemy nową wartość kursu z serwisu NBP
                        var cn = NewCn(currencyRateDef.Id, exchangeDate, rateValueToSave);
                        // NewCn sets Aktywna through IsLastDate, so a row for an older date in the
                        // range is stored inactive.
                        await _context.AddAsync(cn);
                    }
                }
            }

            // One save covers deactivation, updates and inserts; a cancellation inside the loop
            // returns before this line.
            await _context.SaveChangesAsync();
        }

        /* Dodajemy kursy walut / zmieniamy wartość kursów walut na kursy niedostępne w serwisie Nbp. W sekcji [Import kursów walut NBP] w tabeli Ini to kursy z klucza DefaultKursWalutyDomyslne.
           Ze wszystkich zdefiniowanych kursów shared w serwise Nbp te, które znajdziemy w sekcji [Import kursów walut NBP], mają priorytetowy kurs względem NBP. Kursy domyślne do podstawienia. */
        private async Task<bool> IncludeDailyCustomDefaultExchangeRatesAsync(IEnumerable<string> nbpExchangeRates, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return false;

            // Defaults are keyed by currency code. Codes present in the NBP download are dropped,
            // so NBP values win for them here.
            var defaultExchangeRates = (await _defaultExchangeUpdateService.GetDefaultExchangeRatesAsync(cancellationToken))
                ?.Where(d => !nbpExchangeRates.Any(n => n == d.Key)).ToList();

            // A null result from the service means no defaults and false; an empty list still
            // reaches the save, which then reports false.
            if (defaultExchangeRates == null)
                return false;

            foreach (var customExchangeRate in defaultExchangeRates)
            {
                // A default for a code without a Tw row of Typ 109 is skipped; no such row is
                // created here.
                var currencyRateDef = _context.Tw.SingleOrDefault(c => c.Typ == 109 && c.Kod == customExchangeRate.Key);
                    
                if (currencyRateDef == null)
                    continue;

                // Kurs walut z bazy zaznaczony jako Aktywny (jeżeli kurs z tego dnia istnieje w bazie jeszcze z serwisu NBP)
                var currencyRateDb = _context.Cn
                    .Include(d => d.HmTw)
                    .FirstOrDefault(c => c.Typ == 13 && c.HmTw.Id == currencyRateDef.Id && c.Aktywna == 1);

                // Only the first active row found for the code is deactivated. This happens even
                // when the default value below fails to parse or is not positive.
                if (currencyRateDb != null)
                {
                    currencyRateDb.Aktywna = 0;
                    _context.Update(currencyRateDb);
                }

                // Nadpisujemy kursem domyślnym
                if (double.TryParse(customExchangeRate.Value, out double exchangeRate) && exchangeRate > 0)
                {
                    // The default value is parsed with the current culture. A value of 4.5 either
                    // updates today's row or creates one with Cena 4.5 and Aktywna 1.
                    var cnDefaultRate = _context.Cn
                        .Include(d => d.HmTw)
                        .FirstOrDefault(c => c.Typ == 13 && c.HmTw.Id == currencyRateDef.Id && c.DataStart == DateTime.Now.Date);

                    if (cnDefaultRate != null)
                    {
                        cnDefaultRate.Cena = exchangeRate;
                        cnDefaultRate.Aktywna = 1;
                        _context.Update(cnDefaultRate);
                    }
                    else
                    {
                        // The date is today, so IsLastDate makes the new row active.
                        var cn = NewCn(currencyRateDef.Id, DateTime.Now.Date, exchangeRate);
                        await _context.AddAsync(cn);
                    }
                }
            }

            // True only when at least one row was written.
            return await _context.SaveChangesAsync() > 0; 
        }

        /* Sprawdzane ustawienie użytkownika dotyczące ręcznej definicji kursów walut w bazie HM.INI. Klucze w sekcji [Import kursów walut NBP]: DefaultKursWalutyDomyslne i DefaultKursWaluty. Kurs domyślny lub NBP. */
        private async Task<double> TryGetDefaultExchangeRateAsync(string code, double exchangeRate, CancellationToken cancellationToken)
        {
            // The NBP value is kept unless the stored default parses to a positive number. For
            // example, "0" or an unparsable value leaves 4.05, while "4.2" returns 4.2.
            var defaultExchangeRate = await _defaultExchangeUpdateService.GetDefaultExchangeRateAsync(code, cancellationToken);
            // Ustawienie nadpisujące wartość kursu walut
            if (double.TryParse(defaultExchangeRate?.Value, out double defaultExchangeRateValue) && defaultExchangeRateValue > 0)
                return defaultExchangeRateValue;

            return exchangeRate;
        }

        /* Ustawienia ustalające kursy walut do aktualizacji: typy (A,B,C), wartości (Data kursu, Tylko dla zaznaczonych walut programu) */
        private async Task<CurrencyExchangeParams> GetCurrencyRateSettingsAsync(CancellationToken cancellationToken)
        {
            // A null result leads to an exception in the caller's next step, which its catch turns
            // into false.
            if (cancellationToken.IsCancellationRequested)
                return null;

            // All keys are read from the "Import kursów walut NBP" section; a missing row falls
            // back to the defaults below.
            var table = await _context.IniFile.Where(s => s.Key == "tabelaK" && s.Section == "Import kursów walut NBP").FirstOrDefaultAsync(); // parametry importu (A, B, C)
            var currencyRateDate = await _context.IniFile.Where(s => s.Key == "dataKursu" && s.Section == "Import kursów walut NBP").FirstOrDefaultAsync(); // parametry importu (data publikacji, data notowania)
            var currencyRateDateFrom = await _context.IniFile.Where(s => s.Key == "odDNIA" && s.Section == "Import kursów walut NBP").FirstOrDefaultAsync(); // parametry importu (data kursu)
            var addNewCurrencies = await _context.IniFile.Where(s => s.Key == "DodajWalute" && s.Section == "Import kursów walut NBP").FirstOrDefaultAsync(); // parametry importu (dodawaj waluty)
            var replaceCurrencies = await _context.IniFile.Where(s => s.Key == "NadpiszWaluty" && s.Section == "Import kursów walut NBP").FirstOrDefaultAsync(); // parametry importu (podmieniaj kurs)

            // DateFrom is always yesterday, so each run requests at most yesterday's and today's
            // tables. Settings equal "1" only when the stored value is exactly "1".
            return new CurrencyExchangeParams()
            {
                Table = table?.Value ?? "A",
                CurrencyRateDate = currencyRateDate?.Value ?? "data publikacji",
                DateFrom = DateTime.Now.Date - TimeSpan.FromDays(1),
                AddNewCurrencies = addNewCurrencies?.Value == "1",
                ReplaceCurrencies = replaceCurrencies?.Value == "1"
            };
        }

        private string CreateQueryString(CurrencyExchangeParams currencyExchangeParams)
        {
            // The address is joined from the base, the table letter, yesterday and today, each
            // date in yyyy-MM-dd form, for example base, A, then the two dates.
            return $"{_nbpCurrencyRatesUrl}\\{currencyExchangeParams.Table}\\{currencyExchangeParams.DateFrom.ToString("yyyy-MM-dd")}\\{DateTime.Now.ToString("yyyy-MM-dd")}";
        }

        private double CalculateCurrencyValue(string table, CurrencyRate currencyRate)
        {
            // Table C carries buy and sell prices, so their average is stored: with Ask 4.10 and
            // Bid 4.00 the value is 4.05. Other tables store Mid unchanged.
            return table.ToUpper() == "C" ? ((currencyRate.Ask + currencyRate.Bid) / 2) : currencyRate.Mid;
        }

        /// <summary>
        /// Builds the row added for a new code, with Kod and Nazwa from NBP and fixed values
        /// elsewhere; Typ 109 is what every Tw lookup in this class filters on.
        /// </summary>
        private HmTw NewTW(string code, string currency) => new HmTw()
        {
            Flag = 128,
            Aktywny = true,
            Subtyp = 0,
            Typ = 109,
            Znacznik = 0,
            Info = 0,
            Kod = code,
            Nazwa = currency,
            Kodpaskowy = "1",
            Vatsp = 1,
            Sww = "",
            Zaokrag = 0,
            Kontofk = "",
            Metoda = 0,
            Przelicz = 0,
            Szablon = "",
            NazwaFiskal = "",
            Jmdod1 = "",
            Przeljmdod1 = 0,
            Jmdod2 = "",
            Przeljmdod2 = 0,
            Stanmin = 0,
            Stanmax = 0,
            Typks = "",
            Jm = "",
            Jmdef = 0,
            Negoc = 0,
            Super = 5100,
            Pcn = "",
            Przelkg = 0,
            Przeluz = 0,
            Przelit = 0,
            Jmuzup = "",
            Jmdom = "",
            JPK_V7 = "",
            Przeljmdom = 1,
            Fundusz = 0
        };
        
        /// <summary>
        /// Idpm holds the Tw row's Id, and Typ 13 matches the HmCn queries above. Aktywna depends
        /// on whether the date is still current.
        /// </summary>
        private HmCn NewCn(int twId, DateTime exchangeDate, double currencyRateValue) => new HmCn()
        {
            Flag = 0,
            Typ = 13,
            Subtyp = 0,
            Idpm = twId,
            Idpd = 1,
            Typpar = 0,
            Parametr = 0,
            Typceny = 0,
            Cena = currencyRateValue,
            Waluta = "",
            Aktywna = IsLastDate(exchangeDate) ? (short)1 : (short)0,
            DataStart = exchangeDate,
            Typpd = 0,
            FlagCen = 0,
            Opis = ""
        };


        // W bazie będziemy mieć data kursu (2020-12-11)-poprzedni dzień lub data kursu (2020-12-12)(dzisiaj, dla tabeli C który ogłaszany jest o 9.00)
        private bool IsLastDate(DateTime comparedDate)
        {
            // Today's date always counts. Yesterday's counts only before noon: at 10:00 a row for
            // yesterday is active, while at 12:00 or later only today's is. Older dates never
            // count.
            return DateTime.Now.Date == comparedDate || (comparedDate == DateTime.Now.Date - TimeSpan.FromDays(1) && DateTime.Now.Hour < 12);
        }
    }
}
