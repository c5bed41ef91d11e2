/*
 * Exercises the currency-rate services on EF Core's in-memory provider, giving each context its
 * own database. A local HttpListener stands in for the NBP exchange-rate API, and the update
 * service finds it through a URL written into a test config file. The update test seeds currency
 * definitions, existing rates and ini rows, then checks the rates and definitions left after an
 * import. Other tests cover a missing table, adding and removing default rates within one ini
 * file, and the job's retry-then-schedule logic using a stub update service and a recording
 * message bus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lorvomex.WebApi.CurrencyExchange.Shared.DbContext;
using Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models.DbModels;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models.Services;
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Xunit;

namespace PrilaDex.WebAPI.Core.Tests
{
    public class CurrencyExchangeTests
    {
        /// <summary>
        /// A new Guid name on every call gives each context an empty, private store, while reusing
        /// a name would share data between contexts.
        /// </summary>
        private static CurrencyExchangeServiceDbContext NewContext() =>
            new CurrencyExchangeServiceDbContext(new DbContextOptionsBuilder<CurrencyExchangeServiceDbContext>()
                .UseInMemoryDatabase(Guid.NewGuid().ToString()).Options);

        private static Settings Ini(string file, string section, string key, string value) =>
            new Settings { File = file, Section = section, Key = key, Value = value };

        /// <summary>Lokalny serwer HTTP udający api.nbp.pl; zwraca adres ustawiany w WebAPI.config.</summary>
        private static (HttpListener listener, string url, List<string> paths) StartNbp(int status, string json)
        {
            // Binding to port 0 makes the OS pick a free port, which is read and released so that
            // HttpListener can claim it.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            var listener = new HttpListener();
            // HttpListener prefixes must end with a slash, and the API URL returned below sits
            // under this one.
            listener.Prefixes.Add($"http://localhost:{port}/nbp/");
            listener.Start();
            var paths = new List<string>();
            // Every request gets the same status and body whatever its path. The path is recorded
            // so the test can see which table was asked for.
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    // GetContextAsync throws once the listener is stopped or disposed at the end
                    // of the test's using block, and returning here ends the loop.
                    try { ctx = await listener.GetContextAsync(); } catch { return; }
                    // The list is filled on this background task and read by the test thread,
                    // hence the lock.
                    lock (paths) paths.Add(ctx.Request.Url.AbsolutePath);
                    ctx.Response.StatusCode = status;
                    var body = Encoding.UTF8.GetBytes(json);
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            });
            return (listener, $"http://localhost:{port}/nbp/api/exchangerates/tables", paths);
        }

        private static ISettingsProvider NbpSetting(string url) =>
            SettingsFileTests.WriteAndLoad("WebAPI.nbp-test.config", root => root.MainSettings.Add(new Setting { Key = "NbpCurrencyRatesUrl", Value = url }));

        [Fact]
        public async Task UpdateFromNbp_WritesRates_AppliesDefaultRates()
        {
            // effectiveDate is set to today so that imported rates land on the same day as the
            // default and existing rates being compared.
            var today = DateTime.Now.Date;
            var json = "[{\"table\":\"A\",\"no\":\"240/A/NBP/2026\",\"effectiveDate\":\"" + today.ToString("yyyy-MM-dd") + "\",\"rates\":[" +
                       "{\"currency\":\"euro\",\"code\":\"EUR\",\"mid\":4.25},{\"currency\":\"dolar amerykański\",\"code\":\"USD\",\"mid\":3.75},{\"currency\":\"frank szwajcarski\",\"code\":\"CHF\",\"mid\":4.5}]}]";
            var (listener, url, paths) = StartNbp(200, json);
            using (listener)
            using (var context = NewContext())
            {
                // Type 109 rows are currencies. Row 4 has code EUR but type 1, and the test
                // expects its Sww to stay empty, so only type 109 rows are matched against the
                // table.
                context.Tw.AddRange(
                    new HmTw { Id = 1, Typ = 109, Kod = "EUR", Nazwa = "euro", Sww = "" },
                    new HmTw { Id = 2, Typ = 109, Kod = "USD", Nazwa = "dolar", Sww = "" },
                    new HmTw { Id = 3, Typ = 109, Kod = "XYZ", Nazwa = "waluta spoza tabeli", Sww = "" },
                    new HmTw { Id = 4, Typ = 1, Kod = "EUR", Nazwa = "towar o kodzie waluty", Sww = "" });
                // Type 13 rows are rates whose Idpm points at a currency row. EUR and USD have
                // active rates from three days ago, and USD also has an inactive rate dated today.
                context.Cn.AddRange(
                    new HmCn { Id = 10, Typ = 13, Idpm = 1, Cena = 4.1, Aktywna = 1, DataStart = today.AddDays(-3) },
                    new HmCn { Id = 11, Typ = 13, Idpm = 2, Cena = 3.6, Aktywna = 1, DataStart = today.AddDays(-3) },
                    new HmCn { Id = 12, Typ = 13, Idpm = 2, Cena = 3.6, Aktywna = 0, DataStart = today });
                // DodajWalute and NadpiszWaluty are the import switches checked below. Default
                // rates are read from the WEBAPI.HM rows: EUR 4, ABC with no currency definition,
                // and XYZ 2.
                context.IniFile.AddRange(
                    Ini("HM.INI", "Import kursów walut NBP", "DodajWalute", "1"),
                    Ini("HM.INI", "Import kursów walut NBP", "NadpiszWaluty", "1"),
                    Ini("WEBAPI.HM", "DefaultExchangeRates", "EUR", "4"),
                    Ini("WEBAPI.HM", "DefaultExchangeRates", "ABC", "5"),   // waluta bez definicji w programie: pomijana
                    Ini("WEBAPI.HM", "DefaultExchangeRates", "XYZ", "2"));
                // Queries against the in-memory store see only saved entities, so the seed must be
                // saved before the services run.
                context.SaveChanges();

                var defaults = new DefaultExchangeUpdateService(context);
                var service = new CurrencyExchangeUpdateService(context, defaults, NbpSetting(url));

                // With default priority on, EUR keeps its default 4 instead of NBP's 4.25.
                Assert.True(await service.UpdateCurrencyExchangeFromNbpAsync(CancellationToken.None, defaultExchangeRatePriority: true));

                // The service requests table A, whose name appears in the request path.
                Assert.Contains(paths, p => p.Contains("/A/"));
                var active = context.Cn.Where(c => c.Typ == 13 && c.Aktywna == 1).ToList();
                // Exactly three active rates remain, one each for currencies 1 to 3, so the newly
                // added CHF definition gets no active rate here.
                Assert.Equal(3, active.Count);
                Assert.Equal(4d, active.Single(c => c.Idpm == 1).Cena);       // kurs domyślny ma pierwszeństwo
                Assert.Equal(3.75d, active.Single(c => c.Idpm == 2).Cena);    // kurs NBP nadpisuje zapisany kurs z dziś (NadpiszWaluty)
                Assert.Equal(2d, active.Single(c => c.Idpm == 3).Cena);       // waluta spoza NBP: kurs domyślny na dziś
                // Every remaining active rate starts today, so none of the rates from three days
                // ago is still active.
                Assert.All(active, c => Assert.Equal(today, c.DataStart));
                // The EUR currency row receives the table number in Sww.
                Assert.Equal("240/A/NBP/2026", context.Tw.Single(t => t.Id == 1).Sww);
                Assert.Equal("", context.Tw.Single(t => t.Id == 4).Sww);
                Assert.Equal("frank szwajcarski", context.Tw.Single(t => t.Typ == 109 && t.Kod == "CHF").Nazwa);   // DodajWalute
            }
        }

        [Fact]
        public async Task UpdateFromNbp_NoTable_ReturnsFalse()
        {
            // A 404 with a plain-text body must make the update return false.
            var (listener, url, _) = StartNbp(404, "404 NotFound - Not Found - Brak danych");
            using (listener)
            using (var context = NewContext())
            {
                var service = new CurrencyExchangeUpdateService(context, new DefaultExchangeUpdateService(context), NbpSetting(url));
                Assert.False(await service.UpdateCurrencyExchangeFromNbpAsync(CancellationToken.None, true));
            }
        }

        [Fact]
        public async Task DefaultExchangeRates_AddAndRemove_OnlyWebApiFile()
        {
            using (var context = NewContext())
            {
                // The INNY.HM row shares the section and key EUR with the rows added below, so it
                // tests that the service reads and deletes only WEBAPI.HM rows.
                context.IniFile.Add(Ini("INNY.HM", "DefaultExchangeRates", "EUR", "9"));
                context.SaveChanges();
                var service = new DefaultExchangeUpdateService(context);

                Assert.True(await service.AddDefaultCurrencyRatesAsync(new[] { Ini("WEBAPI.HM", "DefaultExchangeRates", "EUR", "4"), Ini("WEBAPI.HM", "DefaultExchangeRates", "USD", "3") }, CancellationToken.None));
                // Two rows, not three, which shows the INNY.HM row is ignored.
                Assert.Equal(2, (await service.GetDefaultExchangeRatesAsync(CancellationToken.None)).Count());
                Assert.Equal("4", (await service.GetDefaultExchangeRateAsync("EUR", CancellationToken.None)).Value);

                Assert.True(await service.RemoveDefaultExchangeRatesAsync(new[] { Ini("WEBAPI.HM", "DefaultExchangeRates", "EUR", "4") }, CancellationToken.None));

                Assert.Equal(new[] { "USD" }, (await service.GetDefaultExchangeRatesAsync(CancellationToken.None)).Select(s => s.Key));
                Assert.Single(context.IniFile.Where(i => i.File == "INNY.HM"));

                // kurs już usunięty nie wstrzymuje usunięcia pozostałych
                Assert.True(await service.RemoveDefaultExchangeRatesAsync(new[] { Ini("WEBAPI.HM", "DefaultExchangeRates", "EUR", "4"), Ini("WEBAPI.HM", "DefaultExchangeRates", "USD", "3") }, CancellationToken.None));
                Assert.Empty(await service.GetDefaultExchangeRatesAsync(CancellationToken.None));
            }
        }

        private class FailingUpdate : ICurrencyExchangeUpdateService
        {
            /// <summary>
            /// Starts false, so the job first sees failing updates until the test flips it.
            /// </summary>
            public bool Result;
            public Task<bool> UpdateCurrencyExchangeFromNbpAsync(CancellationToken cancellationToken, bool defaultExchangeRatePriority = false) => Task.FromResult(Result);
        }

        private class Bus : IMessageBus
        {
            public readonly List<string> Messages = new List<string>();
            public void SendMessage(string message) => Messages.Add(message);
            public void SendMessage(enumMessageType type, string message) => Messages.Add(message);
            /// <summary>
            /// An exception is recorded by its message only.
            /// </summary>
            public void SendMessage(Exception exception) => Messages.Add(exception.Message);
        }

        [Fact]
        public async Task Job_RetriesAfterFailure_ThenRunsAtConfiguredTime_OrCancels()
        {
            var at = DateTime.Now.AddHours(2);
            // The time is two hours from now with seconds dropped, and past 22:00 it wraps to
            // early next morning.
            var time = new TimeSpan(at.Hour, at.Minute, 0);
            var enabled = SettingsFileTests.WriteAndLoad("WebAPI.job-test.config", root =>
            {
                root.MainSettings.Add(new Setting { Key = "IsUpdateCurrencyRatesEnabled", Value = true.ToString() });
                root.MainSettings.Add(new Setting { Key = "UpdateCurrencyRatesTime", Value = time.ToString() });
            });
            var update = new FailingUpdate();
            var bus = new Bus();
            var job = new UpdateCurrencyExchangeJob(update, bus, enabled);
            var spec = new JobSpecification();

            // Niepowodzenie: ponowienie co 10 minut, najwyżej 6 uruchomień.
            for (int run = 1; run <= 6; run++)
            {
                await job.Execute(CancellationToken.None);
                // The shared spec is refreshed after each run so its interval reflects the outcome
                // of the run before it.
                job.RefreshJobSpecificationSettings(spec);
                // Runs 1 to 5 schedule a 10-minute retry. The sixth reaches the limit and is
                // checked against the configured time below.
                if (run < 6)
                    Assert.Equal(TimeSpan.FromMinutes(10), spec.ExecuteRepeatInterval);
            }
            // Repeated failure alone does not cancel the job.
            Assert.False(spec.Cancel);
            Assert.Equal("Aktualizacja kursów walut NBP nie powiodła się.", bus.Messages.Last());

            // Po limicie prób (i po powodzeniu) następne uruchomienie wypada o skonfigurowanej godzinie.
            var expected = DateTime.Today.Add(time) > DateTime.Now ? DateTime.Today.Add(time) : DateTime.Today.Add(time).AddDays(1);
            // A one-minute margin covers the dropped seconds and the time spent running the job.
            Assert.InRange(DateTime.Now.Add(spec.ExecuteRepeatInterval.Value), expected.AddMinutes(-1), expected.AddMinutes(1));

            update.Result = true;
            await job.Execute(CancellationToken.None);
            job.RefreshJobSpecificationSettings(spec);
            Assert.InRange(DateTime.Now.Add(spec.ExecuteRepeatInterval.Value), expected.AddMinutes(-1), expected.AddMinutes(1));
            Assert.Equal("Aktualizacja kursów walut NBP zakończyła się powodzeniem.", bus.Messages.Last());

            // An empty config leaves the job disabled, and Execute then sets Cancel on the same
            // spec that was uncancelled until now.
            var disabled = new UpdateCurrencyExchangeJob(update, bus, SettingsFileTests.WriteAndLoad("WebAPI.job-off.config", root => { }));
            await disabled.Execute(CancellationToken.None);
            disabled.RefreshJobSpecificationSettings(spec);
            Assert.True(spec.Cancel);
        }
    }
}
