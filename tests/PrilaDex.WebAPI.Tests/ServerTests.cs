/*
 * Integration tests for the Web API host, run against one shared ServerFixture. Each test sends
 * HTTP requests through _server.Get, optionally with an Authorization header value, and checks
 * status codes, bodies and headers. Some tests change what the server uses: they open a
 * ServerFixtureScope around a replacement service, or register instances on the fixture's
 * container. Log assertions poll the fixture's captured messages through SpinWaitFor, because a
 * matching line may only show up after the response has returned.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Lorvomex.WebApi.Infrastructure.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Linq;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Managers;
using PrilaDex.WebAPI.UnityExtensions;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using Microsoft.Extensions.Logging;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Tests
{
    /// <summary>
    /// The "server" collection gives both test classes the same ServerFixture, and xUnit does not
    /// run tests of one collection in parallel, so the registrations each test makes do not race.
    /// </summary>
    [Collection("server")]
    public class ServerTests
    {
        private readonly ServerFixture _server;

        public ServerTests(ServerFixture server) => _server = server;

        /// <summary>
        /// Blocks on Result so the synchronous tests can read the body text directly.
        /// </summary>
        private string Body(HttpResponseMessage response) => response.Content.ReadAsStringAsync().Result;

        [Fact]
        public void Alive_answers_on_the_plain_and_the_versioned_route()
        {
            var plain = _server.Get("api/Alive");
            var versioned = _server.Get("api/v2025.1/Alive");

            Assert.Equal(HttpStatusCode.OK, plain.StatusCode);
            Assert.Equal(HttpStatusCode.OK, versioned.StatusCode);
            // The Alive body is a JSON string, so its surrounding quotes are trimmed before the
            // value is parsed as a date.
            Assert.True(DateTime.TryParse(Body(versioned).Trim('"'), out _));
            // The versioned response must list 2026.0 in the api-supported-versions header, even
            // though 2025.1 was the version requested.
            Assert.Contains("2026.0", versioned.Headers.GetValues("api-supported-versions").Single());
        }

        [Fact]
        public void Unsupported_version_falls_back_to_the_default_version()
        {
            // No Ping exists for 2026.1, yet the request succeeds, and the fallback header records
            // which version was asked for and which one answered.
            var response = _server.Get("api/v2026.1/Ping");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("from=2026.1,to=2026.0", response.Headers.GetValues("X-ApiVersion-Fallback").Single());
            Assert.Equal(HttpStatusCode.NotFound, _server.Get("api/v2026.0/Twin/5").StatusCode); // a 404 without a body passes through
        }

        [Fact]
        public void Same_named_controllers_are_chosen_by_api_version()
        {
            // Two controllers share the name Twin: a 2026.1 request reaches the 2026.1 one, while
            // 2025.2 and the unversioned route both reach the 2026.0 one.
            Assert.Equal("\"2026.1\"", Body(_server.Get("api/v2026.1/Twin")));
            Assert.Equal("\"2026.0\"", Body(_server.Get("api/v2025.2/Twin")));
            Assert.Equal("\"2026.0\"", Body(_server.Get("api/Twin")));
        }

        [Fact]
        public void Ping_reports_sessions_and_modules()
        {
            var ping = JObject.Parse(Body(_server.Get("api/Ping")));

            // The count is read from the ISessionManager that the fixture container resolves,
            // which is the same one the Ping answer reports.
            Assert.Equal(_server.Container.Resolve<ISessionManager>().SessionsCount, (int)ping["OpenSessionsNumber"]);
            var module = ping["LoadedModuleInfo"].Single();
            Assert.Equal("Tests", (string)module["ModuleName"]);
            Assert.Equal("1.2", (string)module["ModuleVersion"]);
            Assert.Empty(ping["ActiveHMFInfo"]);
        }

        [Fact]
        public void OpenNewSession_refuses_a_missing_or_unknown_application()
        {
            // Three refusals: no header at all, an unknown application guid, and the known guid
            // sent with the Session scheme instead of Application.
            Assert.Equal(HttpStatusCode.Unauthorized, _server.Get("api/Sessions/OpenNewSession?deviceName=t").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, _server.Get("api/Sessions/OpenNewSession?deviceName=t", "Application " + Guid.NewGuid()).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, _server.Get("api/Sessions/OpenNewSession?deviceName=t", "Session " + ServerFixture.AppGuid).StatusCode);
        }

        [Fact]
        public void Without_the_licence_database_no_session_opens_and_no_licence_status_is_given()
        {
            // The application guid is valid here, so the failure comes from the missing licence
            // database and not from authorization.
            var session = _server.Get("api/Sessions/OpenNewSession?deviceName=t", "Application " + ServerFixture.AppGuid);
            var status = _server.Get("api/Licence/GetLicenceStatus");

            Assert.NotEqual(HttpStatusCode.OK, session.StatusCode);
            Assert.Equal(0, _server.Container.Resolve<ISessionManager>().SessionsCount);
            Assert.NotEqual(HttpStatusCode.OK, status.StatusCode);
        }

        [Fact]
        public void Session_guid_opens_protected_actions_and_a_wrong_one_is_refused()
        {
            // Behind the licence check: the program's SessionManager with a seat counter that grants the seat.
            var seats = new SeatCounter();
            // A child container supplies the dependencies for a SessionManager built by hand
            // around a SeatCounter, which records each seat as it is registered and unregistered.
            var container = _server.Container.CreateChildContainer();
            var sessionManager = new SessionManager(container.Resolve<ICommonSettingsProvider>(), seats,
                container.Resolve<ISessionIdleManager>(), new NoDatabaseLockService(), container.Resolve<ILogger>());
            // The hand-built manager serves requests only while this scope is open.
            using (var server = new ServerFixtureScope<ISessionManager>(_server, sessionManager))
            {
                var open = _server.Get("api/Sessions/OpenNewSession?deviceName=tablet", "Application " + ServerFixture.AppGuid);
                Assert.Equal(HttpStatusCode.OK, open.StatusCode);
                // The body is the new session guid as a quoted JSON string.
                var sessionGuid = Guid.Parse(Body(open).Trim('"'));
                Assert.Equal(sessionGuid, seats.Registered.Single());

                var accepted = _server.Get("api/SessionProbe?kind=1", "Session " + sessionGuid);
                // With deviceName tablet and kind=1, the probe answers "tablet:EInvoice", showing
                // that the session carries the device name and that the enum value was bound.
                Assert.Equal("\"tablet:EInvoice\"", Body(accepted));
                Assert.Equal(HttpStatusCode.Unauthorized, _server.Get("api/SessionProbe", "Session " + Guid.NewGuid()).StatusCode);
                // A header that is too short to hold a scheme and a guid is refused as well.
                Assert.Equal(HttpStatusCode.Unauthorized, _server.Get("api/SessionProbe", "Sess").StatusCode);

                // Closing the session must give its seat back and make its guid unusable.
                sessionManager.CloseSession(sessionGuid);
                Assert.Equal(sessionGuid, seats.Unregistered.Single());
                Assert.Equal(HttpStatusCode.Unauthorized, _server.Get("api/SessionProbe", "Session " + sessionGuid).StatusCode);
            }
        }

        [Fact]
        public void Idle_session_expires_unless_activity_refreshes_it()
        {
            // A separate idle manager built outside the container, so the timing of this test does
            // not depend on the server.
            var idleManager = new Services.SessionIdleManager(_server.Container.Resolve<ILogger>());
            var killed = new ManualResetEventSlim();
            var sessionId = Guid.NewGuid();
            idleManager.StartSessionIdleTracking(new Models.SessionIdleMonitorInput
            {
                SessionId = sessionId,
                IdleTime = TimeSpan.FromMilliseconds(1500),
                Cancellation = new CancellationTokenSource(),
                KillSessionAction = killed.Set,
            });

            // Without activity, the kill would fire at about 1500 ms; refreshing at about 700 ms
            // moves it to about 2200 ms.
            Thread.Sleep(700);
            idleManager.RefreshSessionLifetime(sessionId);
            // Waiting 1000 ms more reaches about 1700 ms, past the original deadline, and the kill
            // must not have fired; the next wait of up to 3000 ms must see it fire.
            Assert.False(killed.Wait(1000));
            Assert.True(killed.Wait(3000));
        }

        [Fact]
        public void CompanyInformation_answers_the_company_row_read_at_start()
        {
            // An in-memory database named "company" stands in for the bootstrap database, seeded
            // with one company row.
            var factory = new BoostrapContextFactory(new DbContextOptionsBuilder<BootstrapDbContext>().UseInMemoryDatabase("company").Options);
            using (var context = ((IDbContextFactory<BootstrapDbContext>)factory).CreateDbContext())
            {
                context.Add(new STCompanyDataModel { Name = "Hurtownia Testowa sp. z o.o.", ShortName = "Hurtownia", NIP = "5250001090" });
                context.SaveChanges();
            }
            // Registered on the fixture container so that LoadCompanyInformation reads this
            // factory.
            _server.Container.RegisterInstance<IDbContextFactory<BootstrapDbContext>>(factory);

            // The company data is read here, once; the endpoint then answers from it.
            _server.Container.LoadCompanyInformation();
            // GrantedLicence supplies the LicensesInfo entry, whose single feature is Sessions.
            using (new ServerFixtureScope<ILicenceService>(_server, new GrantedLicence()))
            {
                var company = JObject.Parse(Body(_server.Get("api/CompanyInformation")));
                Assert.Equal("Hurtownia Testowa sp. z o.o.", (string)company["Name"]);
                Assert.Equal("5250001090", (string)company["NIP"]);
                Assert.Equal("Sessions", (string)company["LicensesInfo"].Single()["Feature"]);
            }
        }

        [Fact]
        public void Swagger_document_carries_both_filters()
        {
            var doc = JObject.Parse(Body(_server.Get("swagger/docs/v1")));

            var open = doc["paths"]["/api/Sessions/OpenNewSession"]["get"];
            // One filter adds an Authorization header parameter whose default shows the
            // Application scheme.
            Assert.Contains(open["parameters"], p => (string)p["name"] == "Authorization" && (string)p["in"] == "header" && (string)p["default"] == "Application XXXX");
            // The other filter documents the kind enum as an integer whose description lists its
            // values.
            var kind = doc["paths"]["/api/SessionProbe"]["get"]["parameters"].Single(p => (string)p["name"] == "kind");
            Assert.Equal("integer", (string)kind["type"]);
            Assert.Contains("* 1 = eFaktura do KSeF", (string)kind["description"]);
            Assert.Equal(HttpStatusCode.OK, _server.Get("swagger/ui/index").StatusCode);
        }

        [Fact]
        public void Request_logging_masks_the_authorization_header()
        {
            // The same guid goes into the query and the header: the query finds the log line, and
            // the header value must not appear in it.
            var secret = Guid.NewGuid().ToString();
            _server.Get("api/Alive?probe=" + secret, "Session " + secret);

            var line = SpinWaitFor(() => _server.Logs.Messages.FirstOrDefault(m => m.Contains("/api/Alive") && m.Contains("probe=" + secret) && m.Contains("responded 200")));
            Assert.NotNull(line);
            Assert.DoesNotContain("Session " + secret, line);
        }

        [Fact]
        public void Model_validation_and_exception_logging_filters_apply()
        {
            // An empty object lacks Name, so model validation answers 400 and names the field.
            var invalid = _server.Client.PostAsync("api/FiltersProbe", new StringContent("{}", Encoding.UTF8, "application/json")).Result;
            var valid = _server.Client.PostAsync("api/FiltersProbe", new StringContent("{\"Name\":\"x\"}", Encoding.UTF8, "application/json")).Result;
            var failed = _server.Get("api/FiltersProbe/Fail");

            Assert.Equal(HttpStatusCode.BadRequest, invalid.StatusCode);
            Assert.Contains("Name", Body(invalid));
            Assert.Equal(HttpStatusCode.OK, valid.StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, failed.StatusCode);
            // The exception filter must log at Error level, with the controller name and the
            // thrown message.
            Assert.NotNull(SpinWaitFor(() => _server.Logs.Messages.FirstOrDefault(m => m.StartsWith("Error") && m.Contains("FiltersProbe") && m.Contains("probe failure 42"))));
        }

        /// <summary>
        /// Polls find for up to 3000 ms and keeps the first non-null result; it returns null on
        /// timeout, which callers assert against.
        /// </summary>
        private static string SpinWaitFor(Func<string> find)
        {
            string found = null;
            SpinWait.SpinUntil(() => (found = find()) != null, 3000);
            return found;
        }
    }
}
