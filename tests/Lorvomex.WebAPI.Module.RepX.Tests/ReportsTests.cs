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
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using Xunit;

namespace Lorvomex.WebAPI.Module.RepX.Tests
{
    [Collection(RepXFixture.Collection)]
    public class ReportsTests
    {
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

        private readonly RepXFixture fixture;

        public ReportsTests(RepXFixture fixture)
        {
            this.fixture = fixture;
            fixture.Db.Set("essp_WS_RepX_RetrieveDefinitions",
                RepXFixture.Row(("Id", 1), ("Name", "Faktura VAT"), ("IsActive", true), ("Location", 0)),
                RepXFixture.Row(("Id", 2), ("Name", "Paragon"), ("IsActive", false), ("Location", 1)));
            fixture.Db.Rows["essp_WS_RepX_RetrieveDefinitionById"] = p => new[] { (int)p["Id"] }.Where(id => id <= 2)
                .Select(id => FakeDatabase.ToDictionary(RepXFixture.Row(("Id", id), ("Name", "R" + id), ("IsActive", true), ("Location", id == 1 ? 0 : 1))));
            fixture.Db.Set("hm.ReadReportAsXML", RepXFixture.Row(("Oid", 1), ("header", "<RepXReport><Id>1</Id></RepXReport>"), ("file", Encoding.UTF8.GetBytes(Layout))));
        }

        [Fact]
        public void R1_Definitions_are_listed_from_the_database()
        {
            var result = fixture.Controller<ReportsController>().GetDefinitions();

            var definitions = Assert.IsType<OkNegotiatedContentResult<List<ReportDefinition>>>(result).Content;
            Assert.Equal(new[] { "Faktura VAT", "Paragon" }, definitions.Select(d => d.Name));
            Assert.Equal(PrilaDex.WebAPI.Interface.Enums.enumRepXPrintLocation.FS, definitions[1].Location);
            Assert.False(definitions[1].IsActive);
        }

        [Fact]
        public async Task R2_Report_is_printed_to_pdf_with_print_data_parameters_and_functions()
        {
            var data = new PrintData
            {
                ReportText = enumRepXReportText.Copy,
                IssuedBy = "Anna Nowak",
                // as Json.NET binds a JSON number: Int64 for a Decimal parameter
                ReportParameters = new Dictionary<string, object> { { "Amount", 12L } }
            };

            var result = await fixture.Controller<ReportsController>().Get(1, 15, data);

            var pdf = Assert.IsType<OkNegotiatedContentResult<PDF>>(result).Content;
            byte[] bytes = Convert.FromBase64String(pdf.ContentFile_Base64);
            using (var sha1 = SHA1.Create())
                Assert.Equal(Convert.ToBase64String(sha1.ComputeHash(bytes)), pdf.Hash_SHA1);
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            Assert.StartsWith("%PDF", text);
            Assert.Contains("KOPIA", text);
            Assert.Contains("Issued by Anna Nowak, printed by Jan Kowalski", text);
            Assert.Contains("twelve", text.ToLowerInvariant());
            Assert.Contains("00-001 Warszawa, Polna 1", text);
            Assert.Contains("Position total: 24", text);
        }

        [Fact]
        public async Task R2_Definition_not_on_the_server_gives_422_and_a_missing_one_404()
        {
            var controller = fixture.Controller<ReportsController>();

            var unsupported = await (await controller.Get(2, 15, new PrintData())).ExecuteAsync(default);
            var missing = await (await controller.Get(9, 15, new PrintData())).ExecuteAsync(default);

            Assert.Equal(422, (int)unsupported.StatusCode);
            Assert.Contains("Wspierana lokalizacja to: [Server]", await unsupported.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        }
    }
}
