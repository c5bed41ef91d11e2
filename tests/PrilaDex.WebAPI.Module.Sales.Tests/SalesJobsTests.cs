using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Http.Results;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using Xunit;
using OldSales = PrilaDex.WebAPI.Module.Sales.Controllers.SalesController;
using NewSales = PrilaDex.WebAPI.Module.Sales.Controllers.V2026_1.SalesController;

namespace PrilaDex.WebAPI.Module.Sales.Tests
{
    public class SalesJobsTests
    {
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

        private static T content<T>(System.Web.Http.IHttpActionResult result) => Assert.IsType<OkNegotiatedContentResult<T>>(result).Content;

        [Fact] // D1
        public void D1_OldController_ReadsDocumentAndCorrectionThroughTheModuleServices()
        {
            var f = document();
            var doc = content<SaleDocument>(f.Controller<OldSales>().Get(7));
            Assert.Equal("FS 7/2026", doc.DocumentNumber);
            Assert.Equal("Nabywca Sp. z o.o.", doc.BuyerAddress.Name);
            Assert.Equal(PrilaDex.WebAPI.Interface.Enums.enumJPK_V7DocumentAttribute.SW | PrilaDex.WebAPI.Interface.Enums.enumJPK_V7DocumentAttribute.TP, doc.JPK_V7Attributes);
            Assert.Single(doc.Positions);

            f.Sql.Value("WS_Sales_RetrieveCharacterByOid", 41)
                .Rows("WS_SaleCorrections_Retrieve", new { Oid = 7, DocumentNumber = "FKS 1/2026", ThirdPartyContractorId = (int?)5, ThirdPartyContractorAddressId = (int?)6 });
            var correction = content<SaleCorrection>(f.Controller<OldSales>().GetCorrection(7));
            Assert.Equal(5, correction.ThirdPartyContractorId);       // slip: was overwritten by the address id
            Assert.Equal(6, correction.ThirdPartyContractorAddressId);

            Assert.IsType<NotFoundResult>(new SalesFixture().Controller<OldSales>().Get(8));
        }

        [Fact] // D2
        public void D2_V2026_1_ReadsThroughTheRepository_AndPdfNeedsAConfiguredRepXDefinition()
        {
            var f = document();
            var controller = f.Controller<NewSales>();
            var doc = content<SaleDocument>(controller.GetSaleDocumentAsync(7, CancellationToken.None).Result);
            Assert.Equal(12, doc.RecipientAddressId);                 // slip: was mapped from RecipientOid (11)
            Assert.Equal("Nabywca Sp. z o.o.", doc.BuyerAddress.Name);
            Assert.Equal(70, doc.Positions.Single().Id);

            var pdf = controller.GetPDFAsync(7, CancellationToken.None).Result.ExecuteAsync(CancellationToken.None).Result;
            Assert.Equal(HttpStatusCode.NotFound, pdf.StatusCode);
            Assert.Contains("RepX", pdf.Content.ReadAsStringAsync().Result);
        }

        [Fact] // D5
        public void D5_SalesPdfPrintout_IsAPdfWithTheDocumentTexts()
        {
            var f = document();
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
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            Assert.StartsWith("%PDF", text);
            Assert.Contains("FS 7/2026", text);
            Assert.Contains("Towar testowy", text);
        }
    }
}
