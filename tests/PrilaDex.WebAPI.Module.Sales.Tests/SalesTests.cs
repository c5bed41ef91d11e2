/*
 * xUnit tests that drive the sales module's old and V2026_1 controllers, each test through a new
 * SalesFixture, so nothing carries over between tests. Each test seeds FakeSql answers, calls a
 * controller, then checks the HTTP result, the calls and parameters FakeSql recorded, or what
 * landed in the ERP factory's collections. Several tests reseed between calls on one fixture to
 * move the same document into another scenario, which relies on a later Rows or Value call
 * replacing an earlier one for the same suffix. document() provides the common sale 7 with one
 * position.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Http.Results;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue;
using Lorvomex.WebApi.Infrastructure.Repositories;
using Unity;
using Xunit;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using Dimensions = PrilaDex.WebAPI.Module.Sales.Controllers.SalesDimensionsController;
using OldIssue = PrilaDex.WebAPI.Module.Sales.Controllers.SalesIssueController;
using OldSales = PrilaDex.WebAPI.Module.Sales.Controllers.SalesController;
using NewSales = PrilaDex.WebAPI.Module.Sales.Controllers.V2026_1.SalesController;

namespace PrilaDex.WebAPI.Module.Sales.Tests
{
    public class SalesTests
    {
        /// <summary>
        /// Seeds sale 7: the existence check answers 7, the character comes from the argument, and
        /// the header and its single position 70 are returned for any id.
        /// </summary>
        private static SalesFixture document(int character = 40)
        {
            var f = new SalesFixture();
            f.Sql.Value("WS_Sales_IsExistByOid", 7).Value("WS_Sales_RetrieveCharacterByOid", character)
                .Rows("WS_Sales_Retrieve", new
                {
                    Oid = 7, DocumentNumber = "FS 7/2026", Buffer = (short)0, Settled = (short)1, TypeCode = "FS", RecipientOid = (int?)11,
                    RecipientAddressOid = (int?)12, BuyerOid = (int?)11, BuyerName = "Nabywca Sp. z o.o.", GrossValue = 123m, JPK_V7Attributes = "SW,TP"
                })
                .Rows("WS_Sales_RetrievePositionsByDocumentOid", new { Oid = 70, No = 1, ProductCode = "T1", Quantity = 2m, GrossValue = 123m });
            return f;
        }

        /// <summary>
        /// Executes the action result synchronously to read its status, for results that are not a
        /// plain OK.
        /// </summary>
        private static HttpStatusCode status(System.Web.Http.IHttpActionResult result) => result.ExecuteAsync(CancellationToken.None).Result.StatusCode;

        /// <summary>
        /// Fails the test unless the result is exactly an OK negotiated result of T, then returns
        /// its content.
        /// </summary>
        private static T content<T>(System.Web.Http.IHttpActionResult result) => Assert.IsType<OkNegotiatedContentResult<T>>(result).Content;

        [Fact]
        public void OldController_ReadsDocumentAndCorrectionThroughTheModuleServices()
        {
            var f = document();
            // The buyer name from the header row is expected in BuyerAddress.Name, and the text
            // SW,TP is expected as the two flags combined.
            var doc = content<SaleDocument>(f.Controller<OldSales>().Get(7));
            Assert.Equal("FS 7/2026", doc.DocumentNumber);
            Assert.Equal("Nabywca Sp. z o.o.", doc.BuyerAddress.Name);
            Assert.Equal(PrilaDex.WebAPI.Interface.Enums.enumJPK_V7DocumentAttribute.SW | PrilaDex.WebAPI.Interface.Enums.enumJPK_V7DocumentAttribute.TP, doc.JPK_V7Attributes);
            Assert.Single(doc.Positions);

            // Switching the character to 41 and adding a correction row lets GetCorrection read
            // the same id 7.
            f.Sql.Value("WS_Sales_RetrieveCharacterByOid", 41)
                .Rows("WS_SaleCorrections_Retrieve", new { Oid = 7, DocumentNumber = "FKS 1/2026", ThirdPartyContractorId = (int?)5, ThirdPartyContractorAddressId = (int?)6 });
            var correction = content<SaleCorrection>(f.Controller<OldSales>().GetCorrection(7));
            Assert.Equal(5, correction.ThirdPartyContractorId);       // the contractor id, not the address id
            Assert.Equal(6, correction.ThirdPartyContractorAddressId);

            // A new fixture has no existence answer, so the int read gives 0 and Get(8) must
            // answer 404.
            Assert.Equal(HttpStatusCode.NotFound, status(new SalesFixture().Controller<OldSales>().Get(8)));
        }

        [Fact] // filter by a dictionary dimension
        public void FilterByDimension_DictionaryElementCodeFiltersByItsValue_UnknownCodeIsNotFound()
        {
            var f = new SalesFixture();
            // REGION is a dictionary dimension. The quoted key matches any call name or SQL text
            // ending in that quoted name and supplies an element with Value Mazowieckie and
            // DictionaryValue MAZ.
            f.Sql.Rows("WS_Sales_RetrieveClassification", new { Oid = 3, Code = "REGION", Name = "Region", Type = 1 })
                .Rows("'HMF_SalesInvoiceClassification'", new { Code = "REGION", Value = "Mazowieckie", DictionaryValue = "MAZ" })
                .Rows("WS_Sales_RetrieveAllByDimension", new { Oid = 7, DocumentNumber = "FS 7/2026" });

            // The lower-case region and maz still find REGION and MAZ.
            var found = content<System.Collections.Generic.List<SaleDocumentListElement>>(f.Controller<OldSales>().GetListByDimension("region", "-", "maz"));

            Assert.Equal("FS 7/2026", found.Single().DocumentNumber);
            // The parameter list is located through the index of the dimension call in Calls; it
            // must hold the element's Value, not the code that was looked up.
            Assert.Equal("Mazowieckie", f.Sql.Parameters[f.Sql.Calls.FindIndex(x => x.EndsWith("_RetrieveAllByDimension"))].Single(x => x.ParameterName == "@DimensionValue").Value);
            // A code absent from the dictionary answers 404.
            Assert.Equal(HttpStatusCode.NotFound, status(f.Controller<OldSales>().GetListByDimension("REGION", "-", "XYZ")));
        }

        [Fact]
        public void V2026_1_ReadsThroughTheRepository_AndPdfNeedsAConfiguredRepXDefinition()
        {
            var f = document();
            var controller = f.Controller<NewSales>();
            // The async action is waited on through Result; the same seeded rows now come through
            // the repository path.
            var doc = content<SaleDocument>(controller.GetSaleDocumentAsync(7, CancellationToken.None).Result);
            Assert.Equal(12, doc.RecipientAddressId);                 // the address id, not RecipientOid (11)
            Assert.Equal("Nabywca Sp. z o.o.", doc.BuyerAddress.Name);
            Assert.Equal(70, doc.Positions.Single().Id);

            // Settings are empty, so no RepX definition is configured: the PDF action answers 404,
            // and its body names RepX.
            var pdf = controller.GetPDFAsync(7, CancellationToken.None).Result.ExecuteAsync(CancellationToken.None).Result;
            Assert.Equal(HttpStatusCode.NotFound, pdf.StatusCode);
            Assert.Contains("RepX", pdf.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void SalesPdfPrintout_IsAPdfWithTheDocumentTexts()
        {
            var f = document();
            // The report procedures get their own header and position rows, while the rows from
            // document() still answer the sale reads.
            f.Sql.Rows("WS_SaleReports_Retrieve", new
            {
                Oid = 7, DocumentNumber = "FS 7/2026", DocumentTypeName = "Faktura VAT", Type = 40, IssueDate = (DateTime?)new DateTime(2026, 12, 10),
                SellerName = "Sprzedawca SA", BuyerName = "Nabywca Sp. z o.o.", Currency = "PLN", NetValue = 100m, GrossValue = 123m, NetValuePLN = 100m, VatValuePLN = 23m
            }).Rows("WS_SaleReports_RetrievePositionsByDocumentOid", new
            {
                Oid = 70, No = 1, Description = "Towar testowy", Quantity = 2m, UnitOfMeasurement = "szt.", PriceValue = 50m, NetValue = 100m,
                NetValuePLN = 100m, VatValuePLN = 23m, GrossValue = 123m, VatRate = "23%", VatRateValue = 23m
            });

            var pdf = content<PDF>(f.Controller<OldSales>().GetPDF(7));
            var bytes = Convert.FromBase64String(pdf.ContentFile_Base64);
            // ISO-8859-1 maps every byte to exactly one character, so the binary PDF can be
            // searched as a string for its header and the seeded texts.
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            Assert.StartsWith("%PDF", text);
            Assert.Contains("FS 7/2026", text);
            Assert.Contains("Towar testowy", text);

            // correction printout (XtraReportCorrection): positions before and after the correction
            f.Sql.Value("WS_Sales_RetrieveCharacterByOid", 41)
                .Rows("WS_SaleCorrections_RetrieveSequenceByDocumentOid", new { Oid = 6, No = (int?)0, DocumentNumber = "FS 6/2026" }, new { Oid = 7, No = (int?)1, DocumentNumber = "FKS 7/2026" })
                .Rows("WS_SaleReports_RetrievePositionsByDocumentOid",
                    new { Oid = 71, No = 1, Compensation = true, Description = "Towar testowy", Quantity = 2m, NetValue = 100m, GrossValue = 123m, VatRate = "23%" },
                    new { Oid = 72, No = 1, Compensation = false, Description = "Towar testowy", Quantity = 1m, NetValue = 50m, GrossValue = 61.5m, VatRate = "23%" });
            // The same id 7 now prints as a correction, and the printout must contain FS 6/2026,
            // the number of the sequence entry with No 0.
            var correction = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(content<PDF>(f.Controller<OldSales>().GetPDF(7)).ContentFile_Base64));
            Assert.StartsWith("%PDF", correction);
            Assert.Contains("FS 6/2026", correction);
        }

        [Fact]
        public void NewDocumentIsImportedAndIssuedInTheErp_ThenRenumbered()
        {
            var f = document();
            // Adds product T1 to the ERP factory, next to the database answer that code T1 exists.
            f.Erp.Towary[1] = new CTowar(f.Erp) { kod = "T1" };
            // Both type procedures answer FS without a third-party contractor, whichever of them
            // the issue path reads.
            f.Sql.Value("WS_Products_IsExistByCode", 3).Value("WS_Contractors_IsExistByCode", 5)
                .Rows("WS_DocumentTypes_RetrieveByCode", new { Oid = 1, Code = "FS", Character = 40, IsThirdPartyContractorEnabled = false })
                .Rows("WS_SaleDocumentTypes_RetrieveByCode", new { Oid = 1, Code = "FS", Character = 40, IsThirdPartyContractorEnabled = false });
            var body = new SaleDocumentIssue
            {
                TypeCode = "FS", PaymentFormId = 2, PaymentRegistry = new DocumentIssuePaymentRegistry { Id = 1 }, Buyer = new DocumentIssueContractor { Code = "K1" }, Recipient = new DocumentIssueRecipient { Code = "K1" }, DocumentExternalMetadata = "bWV0YQ==",
                Positions = new System.Collections.Generic.List<SaleDocumentIssuePosition> { new SaleDocumentIssuePosition { Code = "T1", Quantity = 2, VatRate = new VatRateBase { Code = "23%" } } }
            };

            var result = f.Controller<OldIssue>().AddNew(body, true, IssueInvoiceKind.Receipt);

            var created = result.ExecuteAsync(CancellationToken.None).Result;
            // The response body becomes the failure message, so an unexpected status shows the
            // server's explanation.
            Assert.True(created.StatusCode == HttpStatusCode.Created, created.Content?.ReadAsStringAsync().Result);
            // The first imported document is keyed BDokumentSp with id 1; the later V2026_1 import
            // takes id 2.
            var imported = f.Erp.Dokumenty[Tuple.Create("BDokumentSp", 1)];
            Assert.Equal("FS", imported.Pola["typDk"]);
            Assert.Equal("0", imported.Pola["bufor"]);                      // issued (WystawDokument)
            Assert.Equal("T1", imported.Sekcje.Single(x => x.NazwaSekcji == "Pozycja dokumentu").Pola["kod"]);
            // The metadata string from the body is expected in the EF in-memory store under
            // document 1.
            Assert.NotNull(f.Container.Resolve<IDocumentExternalMetadataRepository>().GetDocumentExternalMetadataByDocumentIdAndDocumentType(1, 16));

            // The existence check by number answers 0, after which renumbering answers 204 and
            // rewrites kod on the imported document.
            f.Sql.Value("WS_Sales_IsExistByNumber", 0);
            Assert.Equal(HttpStatusCode.NoContent, status(f.Controller<OldIssue>().ChangeDocumentNumber(1, "FS 1/NOWY")));
            Assert.Equal("FS 1/NOWY", imported.Pola["kod"]);

            // 2026.1: a type with a third-party contractor, through the async service and ISaleDocumentsRepository
            f.Sql.Rows("WS_DocumentTypes_RetrieveByCode", new { Oid = 1, Code = "FS", Character = 40, IsThirdPartyContractorEnabled = true });
            var v2026 = new PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue
            {
                TypeCode = "FS", PaymentFormId = 2, PaymentRegistry = body.PaymentRegistry, Buyer = body.Buyer, Recipient = body.Recipient,
                Positions = body.Positions, ThirdPartyContractor = new DocumentIssueContractor { Code = "K3" }
            };
            var created2026 = f.Controller<Controllers.V2026_1.SalesIssueController>().AddNew(v2026, false, IssueInvoiceKind.Default, CancellationToken.None).Result.ExecuteAsync(CancellationToken.None).Result;
            Assert.True(created2026.StatusCode == HttpStatusCode.Created, created2026.Content?.ReadAsStringAsync().Result);
            // K3 must land in the second imported document, as KhKod in its third-party section.
            Assert.Equal("K3", f.Erp.Dokumenty[Tuple.Create("BDokumentSp", 2)].Sekcje.Single(x => x.NazwaSekcji == "Dane kontrahenta innego niz platnik").Pola["KhKod"]);
        }

        [Fact] // correction of a third-party type through the old version
        public void CorrectionOfThirdPartyType_IsRefusedWithTheRequirementMessage()
        {
            var f = document();
            // The previous document has Buffer 0, and the FKS type requires third-party data that
            // the body does not supply.
            f.Sql.Rows("WS_SaleCorrections_RetrievePreviousByOid", new { Oid = 7, DocumentNumber = "FS 7/2026", Buffer = (short)0, Character = 40 })
                .Rows("WS_SaleDocumentTypes_RetrieveByCode", new { Oid = 2, Code = "FKS", Character = 41, IsThirdPartyContractorEnabled = true });
            var body = new SaleCorrectionIssue { MasterDocumentId = 7, TypeCode = "FKS", Positions = new System.Collections.Generic.List<SaleCorrectionIssuePosition>() };

            var response = f.Controller<OldIssue>().AddNew(body, false, IssueInvoiceKind.Receipt).ExecuteAsync(CancellationToken.None).Result;

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            var message = response.Content.ReadAsStringAsync().Result;
            Assert.Contains("wymaga wypełnienia danych podmiotu trzeciego", message);
            Assert.DoesNotContain("Nie odnaleziono", message);               // the refusal is not reported as "not found"
            // Nothing is imported into the ERP factory when the request is refused.
            Assert.Empty(f.Erp.Dokumenty);
        }

        [Fact] // 2026.1 correction: the documented answers for the corrected document; positions may be left out
        public void V2026_1_Correction_MissingDocumentIs404_BufferedIs409_AndPositionsMayBeLeftOut()
        {
            var f = document();
            // The body never sets Positions.
            var body = new PrilaDex.WebAPI.Interface.Sales.ViewModels.CorrectionIssue.V2026_1.SaleCorrectionIssue { MasterDocumentId = 7, TypeCode = "FKS" };
            System.Net.Http.HttpResponseMessage post() => f.Controller<Controllers.V2026_1.SalesIssueController>().AddNew(body, false, IssueInvoiceKind.Default, CancellationToken.None).Result.ExecuteAsync(CancellationToken.None).Result;

            // document() seeds no previous-document row, so the corrected document is not found:
            // 404.
            Assert.Equal(HttpStatusCode.NotFound, post().StatusCode);
            f.Sql.Rows("WS_SaleCorrections_RetrievePreviousByOid", new { Oid = 7, DocumentNumber = "FS 7/2026", Buffer = (short)1, Character = 40 });
            // With Buffer 1 the corrected document counts as buffered: 409.
            Assert.Equal(HttpStatusCode.Conflict, post().StatusCode);

            // With Buffer 0 the request passes both checks and is refused for the missing
            // third-party data, as in the old version.
            f.Sql.Rows("WS_SaleCorrections_RetrievePreviousByOid", new { Oid = 7, DocumentNumber = "FS 7/2026", Buffer = (short)0, Character = 40 })
                .Rows("WS_SaleDocumentTypes_RetrieveByCode", new { Oid = 2, Code = "FKS", Character = 41, IsThirdPartyContractorEnabled = true });
            var response = post();
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Contains("wymaga wypełnienia danych podmiotu trzeciego", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void DimensionsAreReadAndWritten_AndTheCreatedLinkPointsAtSalesDimensions()
        {
            var f = document();
            // REG is the only position classification, position 70 exists, and the update
            // procedure answers 1.
            f.Sql.Rows("WS_Sales_RetrieveDimensionsByDocumentOid", new { Code = "REG", Name = "Region", Value = "PL" })
                .Rows("WS_Sales_RetrievePositionClassification", new { Oid = 1, Code = "REG", Name = "Region", Type = 1 })
                .Value("WS_Sales_IsPositionExistByOid", 70).Value("WS_Sales_UpdatePositionDimensionByPositionOid", 1);

            // Document dimensions come from the document-level procedure: REG with value PL.
            Assert.Equal("PL", content<System.Collections.Generic.List<Dimension>>(f.Controller<Dimensions>().Get(7)).Single().Value);

            // REG is a defined classification, so the write is accepted with 201.
            var created = f.Controller<Dimensions>().UpdatePosition(70, new Dimension { Code = "REG", Value = "DE" }).ExecuteAsync(CancellationToken.None).Result;
            Assert.Equal(HttpStatusCode.Created, created.StatusCode);
            Assert.Contains("/SalesDimensions/Position", created.Headers.Location.ToString());   // links to "SalesDimensions", not "OrderDimensions"
            Assert.Contains(f.Sql.Calls, x => x.EndsWith("WS_Sales_UpdatePositionDimensionByPositionOid"));

            // XXX is not a defined classification: 400.
            var unknown = f.Controller<Dimensions>().UpdatePosition(70, new Dimension { Code = "XXX", Value = "DE" });
            Assert.Equal(HttpStatusCode.BadRequest, status(unknown));
        }

        [Fact] // aspects
        public void AspectSplitsAreRecalculatedToThePositionValue_AndSavedAsDivisions()
        {
            var f = document();
            // Position 70 has quantity 3 and net value 100.01, all of it held by the existing
            // division 5 (g5); MPK is the only aspect dimension.
            f.Sql.Value("WS_Sales_IsPositionExistByOid", 70)
                .Rows("WS_Sales_RetrieveAspectByPositionOid", new { Oid = 70, Quantity = 3m, NetValue = 100.01m, NetValuePLN = 100.01m, DivisionOid = (int?)5, DivisionGuid = "g5", DivisionPercent = 100m, DivisionAmount = 100.01m })
                .Rows("WS_Sales_RetrievePositionClassification", new { Oid = 1, Code = "MPK", Name = "MPK", Type = 1 });
            // Splitting by quantity: split 5 keeps its id and GUID and takes 1, and a new split
            // takes 2.
            var edit = new PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects.AspectPositionEdit
            {
                Id = 70, SplitValueType = PrilaDex.WebAPI.Interface.Enums.enumSplitValueType.Quantity,
                Splits = new System.Collections.Generic.List<PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects.AspectSplit>
                {
                    new PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects.AspectSplit { Id = 5, Guid = "g5", Quantity = 1, Dim0 = 11 },
                    new PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects.AspectSplit { Quantity = 2, Dim0 = 12 }
                }
            };

            Assert.Equal(HttpStatusCode.Created, status(f.Controller<Dimensions>().UpdateAspect(edit)));

            // The divisions reach the save procedure as the table parameter @TDivisions; its call
            // is found by its exact name.
            var divisions = (System.Data.DataTable)f.Sql.Parameters[f.Sql.Calls.FindIndex(x => x == "dim.SaveDocumentItemDivisions_hm_dp")].Single(x => x.ParameterName == "@TDivisions").Value;
            // Amounts follow each split's share of 100.01: 100.01 × 1/3 = 33.3367 rounds to 33.34
            // and 100.01 × 2/3 = 66.6733 rounds to 66.67, together 100.01.
            Assert.Equal(new[] { 33.34m, 66.67m }, divisions.Rows.Cast<System.Data.DataRow>().Select(x => (decimal)x["DivisionAmount"]));
            Assert.Equal("g5", divisions.Rows[0]["DivisionGuid"]);
            Assert.False(string.IsNullOrEmpty(divisions.Rows[1]["DivisionGuid"] as string));   // new split gets its GUID

            edit.Splits[1].Dim1 = 13;                                                            // only one aspect dimension is defined
            Assert.Equal(HttpStatusCode.BadRequest, status(f.Controller<Dimensions>().UpdateAspect(edit)));
        }

        [Fact]
        public void SyncTriggersFollowTheSettings_AndClassificationBufferReadsTheModuleDefinitions()
        {
            var f = new SalesFixture();
            // Registers the triggers manager implementation before the module's trigger manager is
            // resolved.
            f.Container.RegisterType<ITriggersManager, PrilaDex.WebAPI.DAL.SQLCreator.Services.TriggersManager>();
            // Turns sale sync on under module SNC, key Sale.
            f.Settings["SNC/Sale"] = "true";

            f.Container.Resolve<IModuleTriggerManager>("Sales").EnableDisableTriggers();

            // The DK logs trigger on HM.DK must be enabled; if it is not, the failure message
            // lists every recorded call.
            Assert.True(f.Sql.Calls.Any(x => x.Contains("ENABLE TRIGGER") && x.Contains("[WS_DKLogs_AIU]") && x.Contains("ON [HM].[DK]")), string.Join("\n", f.Sql.Calls));
            // Under the same settings the DP logs trigger is expected to be disabled.
            Assert.Contains(f.Sql.Calls, x => x.Contains("DISABLE TRIGGER") && x.Contains("[WS_DPLogs_AIU]"));

            // The Sales classification provider must read the module's classification procedure
            // and return KLASA.
            f.Sql.Rows("WS_Sales_RetrieveClassification", new { Oid = 3, Code = "KLASA", Name = "Klasa", Type = 1 });
            Assert.Equal("KLASA", f.Container.Resolve<IClassificationProvider>("Sales").GetClassifications().Single().Code);
        }
    }
}
