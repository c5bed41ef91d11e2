/*
 * xUnit tests of the products rules, run against the shared ProductsFixture. Each test resets the
 * fixture's fake database, gives it rows per stored procedure name, and then resolves a controller
 * from the fixture. Calculate seeds one price scenario that serves both calculation methods and
 * the currency conversion; the discount, photo and paging tests each seed their own procedures.
 * Results are read through the Run and Content helpers imported from ProductsTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Products.Controllers;
using SkiaSharp;
using Xunit;
using static PrilaDex.WebAPI.Module.Products.Tests.ProductsTests;

namespace PrilaDex.WebAPI.Module.Products.Tests
{
    /// <summary>The rules the products endpoints rest on: price calculation, discounts, photos, page links.</summary>
    [Collection(ProductsCollection.Name)]
    public class RulesTests
    {
        /// <summary>
        /// Prefix shared by the product procedure names the tests seed; the photo procedure is
        /// named in full where it is used.
        /// </summary>
        private const string P = "dbo.essp_WS_Products_";
        /// <summary>
        /// Calculation date, also the date the currency test gives its exchange rate.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 2);
        private readonly ProductsFixture f;
        /// <summary>
        /// xUnit creates a new instance for every test while the collection fixture is shared, so
        /// the reset clears whatever earlier tests put into the fake database.
        /// </summary>
        public RulesTests(ProductsFixture fixture) { f = fixture; f.Db.Reset(); }

        /// <summary>
        /// Builds an anonymous row shaped like a price factor: id is always 1, contractor, product
        /// and department bindings are null, and minJoinPriority equals priority. isPrice is true
        /// for the price rows below and false for the discount rows.
        /// </summary>
        private static object Factor(string label, int type, decimal price, bool isPrice, int? priceListId, int priority = 5, int joinOption = 0) => new
        {
            id = 1, label, type, price, currency = "", priceListId, contractorId = (int?)null, contractorKindId = (int?)null, productId = (int?)null,
            productKindId = (int?)null, isPrice, departmentId = (int?)null, priority, minJoinPriority = priority, joinOption, isTimeAvailable = false
        };

        /// <summary>Product 21: price list 100, price-list discount 10%, quantitative discount 5%; product 22: its own price 7; set 30 = 2 x 21 + 1 x 22.</summary>
        private List<PriceCalculationProductResult> Calculate(enumPriceCalculationMethod method, string currency = null, HttpStatusCode expected = HttpStatusCode.OK)
        {
            // Every existence check answers 1, so 21, 22 and 30 all count as existing products.
            f.Db.Scalars["IsExistByOid"] = p => 1;
            // Only id 30 comes back as type 3 with PriceSetMode on, which makes it the set; 21 and
            // 22 are type 0.
            f.Db.Rows[P + "RetrieveBasicInfo"] = p => new[] { new { Oid = (int)p["Oid"], Type = (int)p["Oid"] == 30 ? 3 : 0, PriceSetMode = (int)p["Oid"] == 30 } };
            // The same element rows are returned whichever id is asked for: two of 21 and one of
            // 22.
            f.Db.Set(P + "RetrieveSetElements", new { Oid = 21, Quantity = 2m }, new { Oid = 22, Quantity = 1m });
            // Product 21 gets a price-list price of 100 (price list 1), a discount of 10 tied to
            // price list 2, and a type 2 factor of 5 with no price list; any other id, 22 here,
            // gets only its own price of 7.
            f.Db.Rows[P + "RetrievePriceFactors"] = p => (int)p["ProductOid"] == 21
                ? new[] { Factor("Cennik", 0, 100m, true, 1), Factor("Rabat", 0, 10m, false, 2), Factor("Ilościowy", 2, 5m, false, null) }
                : new[] { Factor("Cena towaru", 0, 7m, true, null) };
            // Both request lines have quantity 1, so the prices checked are per unit for 21 and
            // for set 30.
            var result = f.Controller<ProductPricesController>().CalculatePrices(new PriceCalculationCriteria
            {
                CalculationMethod = method, ContractorId = 7, DepartmentId = 1, Date = Day, Currency = currency, PriceType = enumSalePriceType.PriceSalePrice1,
                Products = new List<PriceCalculationProduct> { new PriceCalculationProduct { Id = 21, Quantity = 1 }, new PriceCalculationProduct { Id = 30, Quantity = 1 } }
            });
            // Run executes the action result, so error statuses can be checked too; content is
            // read only on 200, otherwise null comes back.
            Assert.Equal(expected, Run(result).StatusCode);
            return expected == HttpStatusCode.OK ? Content<PriceCalculationResult>(result).Products : null;
        }

        [Fact]
        public void CalculatePrices_HandelAndAlgorithmicApplyPriceListDiscounts_SetsSumTheirElements()
        {
            // The expected 85 for 21 is 100 less 10 and less 5; the set is then 2 × 85 + 1 × 7 =
            // 177, and both methods must give the same pair on this data.
            Assert.Equal(new[] { 85m, 177m }, Calculate(enumPriceCalculationMethod.Handel).Select(x => x.Price).ToArray());
            Assert.Equal(new[] { 85m, 177m }, Calculate(enumPriceCalculationMethod.Algorithmic).Select(x => x.Price).ToArray());
        }

        [Fact]
        public void CalculatePrices_InCurrency_UsesTheErpRate_AndAMissingRateGives422()
        {
            // The ERP factory holds no USD rate, so the calculation must answer 422 instead of a
            // price.
            Calculate(enumPriceCalculationMethod.Handel, "USD", (HttpStatusCode)422);

            // Adds an EUR rate of 4.0 on the calculation day with type xKT_Sprzedazy; 85 / 4.0
            // gives the expected 21.25 for product 21.
            f.Erp((factory, c) => factory.Kursy.Add(new CKurs { data = Day, waluta = "EUR", typ = CXKursParams._xTypyKursu.xKT_Sprzedazy, kurs = 4.0 }));
            Assert.Equal(21.25m, Calculate(enumPriceCalculationMethod.Handel, "EUR")[0].Price);
        }

        [Fact]
        public void Discounts_QuantitativeRangesFollowEachOther_IndividualAreGroupedBySubject()
        {
            var controller = f.Controller<ProductPricesController>();
            f.Db.Scalars["IsExistByOid"] = p => 1;
            // Rows come in descending quantity order, 10 then 1, while the assertion below expects
            // them ascending.
            f.Db.Set(P + "RetrieveQuantitativeDiscountsByProductOid", new { Oid = 21, Value = 5m, Quantity = 10m, Currency = "", Type = 1 },
                new { Oid = 21, Value = 2m, Quantity = 1m, Currency = "", Type = 1 });
            // Both rows are for product T1 and differ by subject: group GR with SubjectType 1
            // comes first, contractor K1 with SubjectType 0 second.
            f.Db.Set(P + "RetrieveIndividualDiscounts",
                new { Oid = 21, Code = "T1", Name = "Towar", Active = true, Type = 0, Value = 3m, Currency = "", Price = 1, SubjectOid = 9, SubjectCode = "GR", SubjectName = "Grupa", SubjectActive = true, SubjectType = 1 },
                new { Oid = 21, Code = "T1", Name = "Towar", Active = true, Type = 0, Value = 4m, Currency = "", Price = 1, SubjectOid = 7, SubjectCode = "K1", SubjectName = "Kontrahent", SubjectActive = true, SubjectType = 0 });

            var quantitative = Content<List<QuantitativeDiscount>>(controller.GetQuantitativeDiscountsByProduct(21));
            var individual = Content<List<IndividualDiscountListElement>>(controller.GetIndividualDiscounts());

            // Each range ends where the next begins: from 1 to 10 at 2, then from 10 with no upper
            // bound at 5.
            Assert.Equal(new[] { (1m, (decimal?)10m, 2m), (10m, (decimal?)null, 5m) }, quantitative.Select(x => (x.QuantityFrom, x.QuantityTo, x.Value)).ToArray());
            // The list elements carry the subject codes, and K1 is expected before GR although its
            // row came second; discount Type 0 is expected back as Discount.
            Assert.Equal(new[] { "K1", "GR" }, individual.Select(x => x.Code).ToArray());
            Assert.Equal(enumPriceFactorType.Discount, individual[0].IndividualDiscounts.Single().Type);
        }

        [Fact]
        public void Photo_IsResizedByQuality_AndAnUnsupportedFormatGives422()
        {
            byte[] png;
            // A blank 1000 × 500 bitmap encoded as PNG is the stored photo content.
            using (var bitmap = new SKBitmap(1000, 500))
            using (var image = SKImage.FromBitmap(bitmap))
                png = image.Encode(SKEncodedImageFormat.Png, 100).ToArray();
            // Photo 2 carries the same PNG bytes and differs only by its .tiff name, so its 422
            // can only come from the name.
            f.Db.Rows["dbo.essp_WS_ProductPhotos_Retrieve"] = p => new[] { new { Oid = (int)p["PhotoId"], Name = (int)p["PhotoId"] == 1 ? "front.png" : "scan.tiff", Description = "", CreateDate = Day, Content = png } };
            // Fetches photo 1 at the given quality and decodes the returned Base64 to read its
            // width.
            int Width(enumPhotoQuality quality)
            {
                var photo = Content<ProductPhoto>(f.Controller<ProductPhotosController>().Get(1, quality).Result);
                using (var bitmap = SKBitmap.Decode(Convert.FromBase64String(photo.ContentFile_Base64)))
                    return bitmap.Width;
            }

            // High resolution keeps all 1000 pixels; the medium and thumbnail qualities scale down
            // to 640 and 480.
            Assert.Equal(new[] { 1000, 640, 480 }, new[] { Width(enumPhotoQuality.WysokiejRozdzielczosci), Width(enumPhotoQuality.SrednieJakosci), Width(enumPhotoQuality.Thumbnail) });
            Assert.Equal(422, (int)Run(f.Controller<ProductPhotosController>().Get(2, enumPhotoQuality.SrednieJakosci).Result).StatusCode);
        }

        [Fact]
        public void PageLinks_FollowThePageRoutes()
        {
            f.Db.Set(P + "RetrievePagedDocument", new { Oid = 1, Code = "T1", Name = "Towar", Active = true, Type = 0 });
            // The count answers 35; at 10 per page that leaves page 2 with pages on both sides,
            // which matches the two links asserted.
            f.Db.Scalar(P + "RetrieveOrdersCount", 35);
            Page<ProductListElement> Page(string url)
            {
                var controller = f.Controller<ProductsController>(url);
                // Attribute routing stores the matched routes under MS_SubRoutes; setting the
                // single match as the request's route data lets the controller build links on the
                // template it was reached by.
                var routeData = controller.Configuration.Routes.GetRouteData(controller.Request);
                var subRoutes = (IEnumerable<System.Web.Http.Routing.IHttpRouteData>)routeData.Values["MS_SubRoutes"];
                controller.Request.SetRouteData(subRoutes.Single());
                return Content<Page<ProductListElement>>(controller.GetPagedDocument(2, 10, enumOrderByType.Ascending));
            }

            // Path-style route: the next and previous links change only the page segment.
            var versioned = Page("http://localhost/api/v2026.0/Products/Page/2/10/0");
            Assert.Equal(("http://localhost/api/v2026.0/Products/Page/3/10/0", "http://localhost/api/v2026.0/Products/Page/1/10/0"), (versioned.NextPage, versioned.PreviousPage));
            // Query-string route: the next link keeps size=10 as a query parameter.
            var query = Page("http://localhost/api/Products/Page?page=2&size=10&orderBy=0");
            Assert.Contains("size=10", query.NextPage);
            // Both URLs lead to page 2, limit 10 and order 0 reaching the stored procedure, taken
            // from the action arguments.
            Assert.Equal((2, 10, 0), ((int)f.Db.Call(P + "RetrievePagedDocument")["Page"], (int)f.Db.Call(P + "RetrievePagedDocument")["Limit"], (int)(enumOrderByType)f.Db.Call(P + "RetrievePagedDocument")["OrderBy"]));
        }
    }
}
