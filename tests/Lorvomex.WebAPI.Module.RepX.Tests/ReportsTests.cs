/*
 * Checks the report controller against a fake database held by a shared fixture. The constructor
 * re-seeds the fixture's stored-procedure results and table rows before every test. Each test then
 * asks the fixture for a controller and inspects the action result. Definition 3 reads the
 * master-detail layout, and every other id reads the single-page layout. Between them the tests
 * cover the definition list, PDF printing with print data and expression functions, per-object
 * filtering of an SQL data source, and the 422 and 404 error paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Results;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Controllers;
using Lorvomex.WebAPI.Module.RepX.Customization;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using Xunit;

namespace Lorvomex.WebAPI.Module.RepX.Tests
{
    /// <summary>
    /// xUnit gives every class in this collection one shared fixture instance and does not run
    /// those classes in parallel, which matters because the constructor overwrites the shared fake
    /// database.
    /// </summary>
    [Collection(RepXFixture.Collection)]
    public class ReportsTests
    {
        /// <summary>
        /// Parameter types are references into ObjectStorage: "#Ref-2" is Int32[] for the
        /// multi-value OidList and "#Ref-5" is Decimal for Amount. Each label exercises one
        /// expression source that the print test asserts on: report text, issuer and current user,
        /// amount in words, formatted address, and a formatted product inside a nested detail band.
        /// </summary>
        private const string Layout = @"<?xml version=""1.0"" encoding=""utf-8""?>
<XtraReportsLayoutSerializer SerializerVersion=""23.1.4.0"" Ref=""1"" ControlType=""Lorvomex.Reports.External.Service.RepCustomization.CustomReport, Lorvomex.Reports.External.Service"" Name=""Faktura"" DisplayName=""Faktura VAT"" PageWidth=""850"" PageHeight=""1100"">
  <Parameters>
    <Item1 Ref=""3"" Name=""OidList"" Type=""#Ref-2"" MultiValue=""true"" ValueInfo=""0"" />
    <Item2 Ref=""4"" Name=""Amount"" Type=""#Ref-5"" ValueInfo=""0"" />
  </Parameters>
  <Bands>
    <Item1 Ref=""6"" ControlType=""TopMarginBand"" Name=""TopMargin"" HeightF=""20"" />
    <Item2 Ref=""7"" ControlType=""DetailBand"" Name=""Detail"" HeightF=""100"">
      <Controls>
        <Item1 Ref=""8"" ControlType=""XRLabel"" Name=""lblText"" LocationFloat=""0,0"" SizeF=""300,20"" Font=""Arial, 9.75pt, style=Bold"">
          <ExpressionBindings><Item1 Ref=""9"" EventName=""BeforePrint"" PropertyName=""Text"" Expression=""[ReportText]"" /></ExpressionBindings>
        </Item1>
        <Item2 Ref=""10"" ControlType=""XRLabel"" Name=""lblIssuer"" LocationFloat=""0,25"" SizeF=""300,20"">
          <ExpressionBindings><Item1 Ref=""11"" EventName=""BeforePrint"" PropertyName=""Text"" Expression=""Concat('Issued by ', [IssueBy], ', printed by ', [CurrentUser])"" /></ExpressionBindings>
        </Item2>
        <Item3 Ref=""12"" ControlType=""XRLabel"" Name=""lblWords"" LocationFloat=""0,50"" SizeF=""500,20"">
          <ExpressionBindings><Item1 Ref=""13"" EventName=""BeforePrint"" PropertyName=""Text"" Expression=""AmountToWords(?Amount, 'USD', True)"" /></ExpressionBindings>
        </Item3>
        <Item4 Ref=""14"" ControlType=""XRLabel"" Name=""lblAddress"" LocationFloat=""0,75"" SizeF=""500,20"">
          <ExpressionBindings><Item1 Ref=""15"" EventName=""BeforePrint"" PropertyName=""Text"" Expression=""GetFormattedAddress('Polna', '1', '', '00-001', 'Warszawa')"" /></ExpressionBindings>
        </Item4>
      </Controls>
    </Item2>
    <Item3 Ref=""17"" ControlType=""DetailReportBand"" Name=""Positions"" Level=""0"">
      <Bands>
        <Item1 Ref=""18"" ControlType=""DetailBand"" Name=""PositionDetail"" HeightF=""25"">
          <Controls>
            <Item1 Ref=""19"" ControlType=""XRLabel"" Name=""lblPosition"" LocationFloat=""0,0"" SizeF=""300,20"">
              <ExpressionBindings><Item1 Ref=""20"" EventName=""BeforePrint"" PropertyName=""Text"" Expression=""FormatString('Position total: {0:0.00}', ?Amount * 2)"" /></ExpressionBindings>
            </Item1>
          </Controls>
        </Item1>
      </Bands>
    </Item3>
    <Item4 Ref=""16"" ControlType=""BottomMarginBand"" Name=""BottomMargin"" HeightF=""20"" />
  </Bands>
  <ObjectStorage>
    <Item1 ObjectType=""DevExpress.XtraReports.Serialization.ObjectStorageInfo, DevExpress.XtraReports.v23.1"" Ref=""2"" Content=""System.Int32[]"" Type=""System.Type"" />
    <Item2 ObjectType=""DevExpress.XtraReports.Serialization.ObjectStorageInfo, DevExpress.XtraReports.v23.1"" Ref=""5"" Content=""System.Decimal"" Type=""System.Type"" />
  </ObjectStorage>
  <ComponentStorage>
    <Item1 Ref=""0"" ObjectType=""Lorvomex.Reports.External.Service.MetadataXmlDataSource,Lorvomex.Reports.External.Service"" Name=""metadata"" />
  </ComponentStorage>
</XtraReportsLayoutSerializer>";

        /// <summary>An order with its positions: a SqlDataSource (as the designer stores it) with a master-detail relation, read per OidList.</summary>
        private const string DataSource = @"<SqlDataSource Name=""sqlDataSource1"">
  <Connection Name=""Baza danych Lorvomex"" FromAppConfig=""true"" />
  <Query Type=""CustomSqlQuery"" Name=""Header"">
    <Parameter Name=""OidList"" Type=""DevExpress.DataAccess.Expression"">(System.Int32[], DevExpress.DataAccess.v23.1)(?OidList)</Parameter>
    <Sql>select Id, Number, Contractor from hm.DK where Id in (@OidList)</Sql>
  </Query>
  <Query Type=""CustomSqlQuery"" Name=""Positions"">
    <Parameter Name=""OidList"" Type=""DevExpress.DataAccess.Expression"">(System.Int32[], DevExpress.DataAccess.v23.1)(?OidList)</Parameter>
    <Sql>select super, Product, Quantity from hm.DP where super in (@OidList)</Sql>
  </Query>
  <Relation Master=""Header"" Detail=""Positions""><KeyColumn Master=""Id"" Detail=""super"" /></Relation>
  <ConnectionOptions CloseConnection=""true"" />
</SqlDataSource>";

        /// <summary>
        /// It has to be static readonly rather than const because it splices in a Base64 string
        /// computed at run time. ComponentStorage Ref 0 carries the encoded SqlDataSource, and both
        /// the report and the detail band point at it through "#Ref-0". The detail band's member
        /// "Header.HeaderPositions" walks from Header to Positions through the relation declared in
        /// that source, which joins Id to super.
        /// </summary>
        private static readonly string MasterDetailLayout = @"<?xml version=""1.0"" encoding=""utf-8""?>
<XtraReportsLayoutSerializer SerializerVersion=""23.1.4.0"" Ref=""1"" ControlType=""Lorvomex.Reports.External.Service.RepCustomization.CustomReport, Lorvomex.Reports.External.Service"" Name=""Zamowienie"" DataMember=""Header"" DataSource=""#Ref-0"">
  <Parameters>
    <Item1 Ref=""3"" Name=""OidList"" Type=""#Ref-2"" MultiValue=""true"" ValueInfo=""0"" />
  </Parameters>
  <Bands>
    <Item1 Ref=""4"" ControlType=""DetailBand"" Name=""Detail"" HeightF=""25"">
      <Controls>
        <Item1 Ref=""5"" ControlType=""XRLabel"" Name=""lblHeader"" LocationFloat=""0,0"" SizeF=""400,20"">
          <ExpressionBindings><Item1 Ref=""6"" EventName=""BeforePrint"" PropertyName=""Text"" Expression=""Concat('Order ', [Number], ' for ', [Contractor])"" /></ExpressionBindings>
        </Item1>
      </Controls>
    </Item1>
    <Item2 Ref=""7"" ControlType=""DetailReportBand"" Name=""DetailReport"" Level=""0"" DataMember=""Header.HeaderPositions"" DataSource=""#Ref-0"">
      <Bands>
        <Item1 Ref=""8"" ControlType=""DetailBand"" Name=""PositionDetail"" HeightF=""25"">
          <Controls>
            <Item1 Ref=""9"" ControlType=""XRLabel"" Name=""lblPosition"" LocationFloat=""0,0"" SizeF=""400,20"">
              <ExpressionBindings><Item1 Ref=""10"" EventName=""BeforePrint"" PropertyName=""Text"" Expression=""Concat([Product], ' x ', [Quantity])"" /></ExpressionBindings>
            </Item1>
          </Controls>
        </Item1>
      </Bands>
    </Item2>
  </Bands>
  <ObjectStorage>
    <Item1 ObjectType=""DevExpress.XtraReports.Serialization.ObjectStorageInfo, DevExpress.XtraReports.v23.1"" Ref=""2"" Content=""System.Int32[]"" Type=""System.Type"" />
  </ObjectStorage>
  <ComponentStorage>
    <Item1 Ref=""0"" ObjectType=""DevExpress.DataAccess.Sql.SqlDataSource,DevExpress.DataAccess.v23.1"" Name=""sqlDataSource1"" Base64=""" + Convert.ToBase64String(Encoding.UTF8.GetBytes(DataSource)) + @""" />
  </ComponentStorage>
</XtraReportsLayoutSerializer>";

        private readonly RepXFixture fixture;

        public ReportsTests(RepXFixture fixture)
        {
            // xUnit builds a new instance for every test, so this seeding runs before each one and
            // undoes anything a previous test changed.
            this.fixture = fixture;
            // The second definition is inactive with Location 1, and the listing test expects that
            // value to come back as the FS print location.
            fixture.Db.Set("essp_WS_RepX_RetrieveDefinitions",
                RepXFixture.Row(("Id", 1), ("Name", "Faktura VAT"), ("IsActive", true), ("Location", 0)),
                RepXFixture.Row(("Id", 2), ("Name", "Paragon"), ("IsActive", false), ("Location", 1)));
            // The lookup returns a row only for Id ≤ 3, and Id 2 is given Location 1. For example,
            // Get(9, …) finds no row and yields 404, while Get(2, …) finds a row whose location is
            // not the server and yields 422.
            fixture.Db.Rows["essp_WS_RepX_RetrieveDefinitionById"] = p => new[] { (int)p["Id"] }.Where(id => id <= 3)
                .Select(id => FakeDatabase.ToDictionary(RepXFixture.Row(("Id", id), ("Name", "R" + id), ("IsActive", true), ("Location", id == 2 ? 1 : 0))));
            // The returned row echoes the requested id in its header XML. Its file bytes hold the
            // master-detail layout for id 3 and the single-page layout for any other id.
            fixture.Db.Rows["hm.ReadReportAsXML"] = p => new[] { FakeDatabase.ToDictionary(RepXFixture.Row(("Oid", p["id"]),
                ("header", $"<RepXReport><Id>{p["id"]}</Id></RepXReport>"), ("file", Encoding.UTF8.GetBytes((int)p["id"] == 3 ? MasterDetailLayout : Layout)))) };
            var orders = new[] { (Id: 15, Number: "ZO/15", Contractor: "Alfa"), (Id: 16, Number: "ZO/16", Contractor: "Beta") };
            // Positions link to orders by Order, which becomes the super column of the fake
            // positions table.
            var positions = new[] { (Order: 15, Product: "Kabel", Quantity: 3), (Order: 15, Product: "Wtyczka", Quantity: 10), (Order: 16, Product: "Lampa", Quantity: 1) };
            fixture.Db.Columns["hm.DK"] = new[] { "Id", "Number", "Contractor" };
            // Only orders whose Id appears among the query's parameter values are returned, so a
            // query run with OidList {15} yields just ZO/15.
            fixture.Db.Rows["hm.DK"] = p => orders.Where(o => p.Values.Contains(o.Id)).Select(o => FakeDatabase.ToDictionary(RepXFixture.Row(("Id", o.Id), ("Number", o.Number), ("Contractor", o.Contractor))));
            fixture.Db.Columns["hm.DP"] = new[] { "super", "Product", "Quantity" };
            // Positions are filtered the same way on super, so object 15 yields Kabel and Wtyczka
            // but not Lampa, which belongs to 16.
            fixture.Db.Rows["hm.DP"] = p => positions.Where(o => p.Values.Contains(o.Order)).Select(o => FakeDatabase.ToDictionary(RepXFixture.Row(("super", o.Order), ("Product", o.Product), ("Quantity", o.Quantity))));
        }

        [Fact]
        public void Definitions_are_listed_from_the_database()
        {
            var result = fixture.Controller<ReportsController>().GetDefinitions();

            // Assert.IsType needs the exact runtime type and hands back the cast value, so a
            // differently typed Ok result would fail here.
            var definitions = Assert.IsType<OkNegotiatedContentResult<List<ReportDefinition>>>(result).Content;
            Assert.Equal(new[] { "Faktura VAT", "Paragon" }, definitions.Select(d => d.Name));
            Assert.Equal(PrilaDex.WebAPI.Interface.Enums.enumRepXPrintLocation.FS, definitions[1].Location);
            Assert.False(definitions[1].IsActive);
        }

        [Fact]
        public async Task Report_is_printed_to_pdf_with_print_data_parameters_and_functions()
        {
            var data = new PrintData
            {
                ReportText = enumRepXReportText.Copy,
                IssuedBy = "Anna Nowak",
                // as Json.NET binds a JSON number: Int64 for a Decimal parameter
                ReportParameters = new Dictionary<string, object> { { "Amount", 12L } }
            };

            // Definition 1 resolves to the single-page layout. The second argument is the object
            // id the layout sees as OidList.
            var result = await fixture.Controller<ReportsController>().Get(1, 15, data);

            var pdf = Assert.IsType<OkNegotiatedContentResult<PDF>>(result).Content;
            // The service must report Hash_SHA1 as the Base64 of the SHA-1 digest of exactly the
            // PDF bytes it returns.
            byte[] bytes = Convert.FromBase64String(pdf.ContentFile_Base64);
            using (var sha1 = SHA1.Create())
                Assert.Equal(Convert.ToBase64String(sha1.ComputeHash(bytes)), pdf.Hash_SHA1);
            // ISO-8859-1 maps every byte to one character, so any PDF byte sequence turns into a
            // string that can be searched without decoding errors.
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            Assert.StartsWith("%PDF", text);
            // The Copy report text is expected to print as "KOPIA".
            Assert.Contains("KOPIA", text);
            // The current-user name comes from the fixture rather than from the print data, and
            // only the issuer is passed in.
            Assert.Contains("Issued by Anna Nowak, printed by Jan Kowalski", text);
            // Lowercasing makes the check ignore how AmountToWords capitalises its output for 12.
            Assert.Contains("twelve", text.ToLowerInvariant());
            // The expected text puts postal code and city before street and number, and the empty
            // third argument adds nothing to it.
            Assert.Contains("00-001 Warszawa, Polna 1", text);
            // Amount 12 × 2 = 24 formatted with "0.00" gives "24.00", which contains the asserted
            // "Position total: 24".
            Assert.Contains("Position total: 24", text);
        }

        [Fact]
        public async Task Sql_data_source_layout_prints_each_object_with_its_own_header_and_positions()
        {
            // One controller serves both prints, so the assertions below also catch data from the
            // first print leaking into the second.
            var controller = fixture.Controller<ReportsController>();

            string[] pdfs = new string[2];
            for (int i = 0; i < 2; i++)
            {
                // i = 0 prints object 15 and i = 1 prints object 16, both through layout 3.
                var pdf = Assert.IsType<OkNegotiatedContentResult<PDF>>(await controller.Get(3, 15 + i, new PrintData())).Content;
                pdfs[i] = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(pdf.ContentFile_Base64));
            }

            Assert.Contains("Order ZO/15 for Alfa", pdfs[0]);
            Assert.Contains("Kabel x 3", pdfs[0]);
            Assert.Contains("Wtyczka x 10", pdfs[0]);
            // Both the header and the positions query must honour OidList, otherwise the other
            // order's number or products would appear here.
            Assert.DoesNotContain("ZO/16", pdfs[0]);
            Assert.DoesNotContain("Lampa", pdfs[0]);
            Assert.Contains("Order ZO/16 for Beta", pdfs[1]);
            Assert.Contains("Lampa x 1", pdfs[1]);
            Assert.DoesNotContain("ZO/15", pdfs[1]);
            Assert.DoesNotContain("Kabel", pdfs[1]);

            // the layout's data source names the custom fields of a classification by their own names
            var dataSource = new LorvomexSqlDataSource();
            // A "CDim_" field under the sales-documents root is shown as a custom-field label. On
            // the positions level the "_Val" suffix is dropped as well.
            Assert.Equal("Pole własne: Kolor", dataSource.GetFieldDisplayName(new[] { "Dokumenty sprzedaży", "CDim_Kolor" }));
            Assert.Equal("Pole własne: Kolor", dataSource.GetFieldDisplayName(new[] { "Dokumenty sprzedaży", "Pozycje", "CDim_Kolor_Val" }));
            // Under a different root the same field keeps its raw name.
            Assert.Equal("CDim_Kolor", dataSource.GetFieldDisplayName(new[] { "Magazyny", "CDim_Kolor" }));
        }

        [Fact]
        public async Task Definition_not_on_the_server_gives_422_and_a_missing_one_404()
        {
            var controller = fixture.Controller<ReportsController>();

            // ExecuteAsync turns the action result into an HttpResponseMessage so the status code
            // and body can be read; default is an empty cancellation token.
            var unsupported = await (await controller.Get(2, 15, new PrintData())).ExecuteAsync(default);
            var missing = await (await controller.Get(9, 15, new PrintData())).ExecuteAsync(default);

            Assert.Equal(422, (int)unsupported.StatusCode);
            // The 422 body names Server as the only supported location.
            Assert.Contains("Wspierana lokalizacja to: [Server]", await unsupported.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        }
    }
}
