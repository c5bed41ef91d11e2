/*
 * Drives each products scenario through a controller taken from the shared fixture. A test
 * arranges answers on the fake database, adds ERP records through the pool, and then checks three
 * things: the HTTP result, the parameters passed to stored procedures, and what is left in the
 * ERP. Run executes an action result synchronously to expose status and headers. Content unwraps a
 * 200 with typed content and fails otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Results;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Infrastructure.Repositories;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Module.Products.Controllers;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Module.Products.Tests
{
    /// <summary>One test per products scenario, each through its controller as the container builds it.</summary>
    [Collection(ProductsCollection.Name)]
    public class ProductsTests
    {
        private readonly ProductsFixture f;
        /// <summary>
        /// xUnit creates a new instance of this class for every test, so the reset runs before each
        /// one.
        /// </summary>
        public ProductsTests(ProductsFixture fixture) { f = fixture; f.Db.Reset(); }

        /// <summary>
        /// Prefix shared by the products procedures.
        /// </summary>
        private const string P = "dbo.essp_WS_Products_";

        internal static HttpResponseMessage Run(IHttpActionResult result) => result.ExecuteAsync(CancellationToken.None).Result;
        internal static T Content<T>(IHttpActionResult result) => Assert.IsType<OkNegotiatedContentResult<T>>(result).Content;

        [Fact]
        public void Product_IsReadFromErpAndDatabase()
        {
            // The card is placed in catalog 5 with price "cena 1" at 12.5; the catalog name and
            // price types come from the answers below.
            int id = f.AddProduct("T1", tw => { tw.UstawKatalog(5); tw.GetCenaTowaru("cena 1").UstawCene(12.5m); });
            f.Db.Set(P + "RetrieveDimensionsByProductOid", new { Code = "KOLOR", Name = "Kolor", Type = 1, Value = "Czerwony", DictionaryValue = "CZ" });
            f.Db.Set(P + "RetrieveCatalogs", new { Oid = 5, ParentOid = (int?)null, Name = "Napoje" });
            // Price type 1 is "cena 1"; it is read back below as PriceSalePrice1 with 12.5.
            f.Db.Set("dbo.essp_WS_PriceTypes_RetrieveSalePriceTypes", new { PriceType = 1, Name = "cena 1", Active = true }, new { PriceType = 2, Name = "cena 2", Active = false });
            var controller = f.Controller<ProductsController>();

            var product = Content<Product>(controller.Get(id));

            Assert.Equal("T1", product.Code);
            Assert.Equal("Napoje", product.Catalog.Name);
            Assert.Equal("CZ", product.Dimensions.Single().DictionaryValue);
            var price = Assert.Single(product.SalePrices);
            Assert.Equal((enumSalePriceType.PriceSalePrice1, 12.5m), (price.Type, price.Value));
            // The dimensions procedure receives the product id as ProductOid.
            Assert.Equal(id, f.Db.Call(P + "RetrieveDimensionsByProductOid")["ProductOid"]);
            // An id that is not in the ERP gives 404.
            Assert.Equal(HttpStatusCode.NotFound, Run(controller.Get(id + 100)).StatusCode);

            // Filter through the ERP card filter: the ids found go to the list procedure in one temp-table batch.
            f.Db.Set("RetrieveAllByOidList", new { Oid = id, Code = "T1", Name = "Towar T1", Active = true, Type = 0 });
            // A range with equal bounds selects just code T1.
            var list = Content<List<ProductListElement>>(f.Controller<ProductsController>().Filter(new ProductFilterCriteria { Code_Mode = enumFilterCriteriaMode.range, Code_From = "T1", Code_To = "T1" }));
            // Type 0 in the list row maps to GoodsAndMaterials.
            Assert.Equal(enumProductType.GoodsAndMaterials, list.Single().Type);
            // The batch is the last recorded call; the fragment key "RetrieveAllByOidList"
            // answered it by substring lookup.
            Assert.Contains($"INSERT INTO #WebAPIOidTable ([Oid]) VALUES ({id});", f.Db.Calls.Last().Name);
        }

        [Fact]
        public void Product_IsCreatedInErpAndItsBarcodesWritten()
        {
            // The unit guid is used again in the barcode parameters checked at the end.
            var unit = Guid.NewGuid();
            f.Db.Set("dbo.essp_WS_PriceTypes_RetrieveSalePriceTypes", new { PriceType = 1, Name = "cena 1", Active = true });
            f.Db.Scalar(P + "CheckProductBarcodesExists", 1);
            // Echoes the ProductOid parameter back, so any product id passes the existence check.
            f.Db.Scalars["IsExistByOid"] = p => p["ProductOid"];
            f.Db.Scalar("dbo.essp_WS_UnitsOfMeasurement_IsExistByGuid", 1);
            var controller = f.Controller<ProductsController>();

            // VAT rate, kind and unit are given by code, and the ERP resolves them when the card
            // is saved.
            var result = controller.AddNew(new Product
            {
                Code = "NOWY", Name = "Nowy towar", Active = true, Type = enumProductType.GoodsAndMaterials, Marker = 2,
                VatRate = new VatRate { Code = "8%" }, Kind = new Kind { Code = "Towary" }, JPK_V7ProductGroup = enumJPK_V7ProductGroup.GTU_06,
                UnitsOfMeasurement = new ProductUnitsOfMeasurement { RecordUM = "szt" },
                SalePrices = new List<Interface.Products.ViewModels.Prices.ProductSalePrice> { new Interface.Products.ViewModels.Prices.ProductSalePrice { Type = enumSalePriceType.PriceSalePrice1, Value = 9.99m } }
            });

            var created = Assert.IsType<CreatedNegotiatedContentResult<Product>>(result);
            int id = created.Content.Id.Value;
            // Location is built from the routes: the new id with the Get action.
            Assert.EndsWith("/api/Products/" + id + "?action=Get", created.Location.ToString());
            f.Erp((factory, c) =>
            {
                var tw = factory.Towary[id];
                // Values read back from the saved ERP card; the marker is stored as a short.
                Assert.Equal(("NOWY", "8%", "szt", "GTU_06", (short)2), (tw.kod, tw.stVAT.kod, tw.jm, tw.jpk_v7, tw.znacznik));
                Assert.Equal(9.99m, tw.GetCenaTowaru("cena 1").cena);
            });

            // An update without a catalog when the ERP has no root catalog: 400 naming the catalog.
            var update = Run(f.Controller<ProductsController>().Update(new Product { Id = id, Code = "NOWY", Name = "Nowy", Type = enumProductType.GoodsAndMaterials }));
            Assert.Equal(HttpStatusCode.BadRequest, update.StatusCode);
            Assert.Contains("Catalog", update.Content.ReadAsStringAsync().Result);

            // Switching a reverse-charge product to VAT 50% clears the reverse charge, and back.
            f.Db.Set(P + "RetrieveCatalogs", new { Oid = 1, ParentOid = (int?)null, Name = "Towary" });
            (bool, bool) Flags(Product product)
            {
                // Each update must return 201 before the two flags are read back from the ERP
                // card.
                Assert.Equal(HttpStatusCode.Created, Run(f.Controller<ProductsController>().Update(product)).StatusCode);
                (bool, bool) flags = default;
                f.Erp((factory, c) => flags = (factory.Towary[id].vat50, factory.Towary[id].odwrotneObciazenie));
                return flags;
            }
            // Setting reverse charge, then VAT 50%, then reverse charge again: each switch clears
            // the other flag.
            Assert.Equal((false, true), Flags(new Product { Id = id, Code = "NOWY", Name = "Nowy", Type = enumProductType.GoodsAndMaterials, ReverseCharge = true }));
            Assert.Equal((true, false), Flags(new Product { Id = id, Code = "NOWY", Name = "Nowy", Type = enumProductType.GoodsAndMaterials, VAT50Minus = true }));
            Assert.Equal((false, true), Flags(new Product { Id = id, Code = "NOWY", Name = "Nowy", Type = enumProductType.GoodsAndMaterials, ReverseCharge = true }));

            var barcodes = controller.UpdateBarcodes(id, new List<ProductBarcode> { new ProductBarcode { UnitOfMeasurementGuid = unit, Barcode = "590123", SendToKSeF = true } });

            var response = Run(barcodes);
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            Assert.Contains("/api/Products?action=GetBarcodes", response.Headers.Location.ToString());
            // The barcode goes to the procedure as ProductOid, UnitGuid, BarCode and SendToKSeF.
            var call = f.Db.Call(P + "InsertOrUpdateBarcode");
            Assert.Equal((id, unit, "590123", true), ((int)call["ProductOid"], (Guid)call["UnitGuid"], (string)call["BarCode"], (bool)call["SendToKSeF"]));
        }

        [Fact]
        public void OrderPrices_ImportsTemporaryOrderAndDeletesIt()
        {
            int id = f.AddProduct("ZO1");
            var controller = f.Controller<ProductPricesController>();
            f.Db.Scalar("dbo.essp_WS_Contractors_RetrieveCode", "K1");
            // The row the price-order procedure returns; its price 10.5 and quantity 2 come back
            // in the result.
            f.Db.Set(P + "RetrievePriceOrder", new { Oid = 1, Department = "MAG", IssueDate = new DateTime(2026, 3, 2), SalePriceType = 1, Currency = "",
                BuyerOid = 7, BuyerCode = "K1", RecipientOid = 7, RecipientCode = "K1", ProductOid = id, ProductCode = "ZO1", Quantity = 2m, Price = 10.5m });
            var criteria = new PriceOrderCriteria { Department = "MAG", TypeCode = "ZO", Series = "sZO", Date = new DateTime(2026, 3, 2),
                SalePriceType = enumSalePriceType.PriceSalePrice1, Contractor = new PriceOrderContractor { Id = 7 },
                Products = new List<PriceOrderProduct> { new PriceOrderProduct { Code = "ZO1", Quantity = 2m } } };

            var result = Content<PriceOrderResult>(controller.OrderPrices(criteria));

            Assert.Equal(("K1", 10.5m, 2m), (result.Contractor.Code, result.Products.Single().Price, result.Products.Single().Quantity));
            // The procedure is asked about the temporary document by its positive id.
            Assert.True((int)f.Db.Call(P + "RetrievePriceOrder")["Oid"] > 0);
            // The temporary document has been removed from the ERP.
            f.Erp((factory, c) => Assert.Empty(factory.Dokumenty));

            // The order of the temporary document is not found: 422, and the document is still removed from the ERP.
            f.Db.Set(P + "RetrievePriceOrder");
            Assert.Equal(422, (int)Run(f.Controller<ProductPricesController>().OrderPrices(criteria)).StatusCode);
            f.Erp((factory, c) => Assert.Empty(factory.Dokumenty));

            // Prices written to the ERP card: a sale price linked with the base price is recalculated from it (markup 20%).
            f.Db.Scalar(P + "IsExistByCode", id);
            f.Db.Set("dbo.essp_WS_PriceTypes_RetrieveSalePriceTypes", new { PriceType = 1, Name = "cena 1", Active = true });
            var edit = new Interface.Products.ViewModels.Prices.ProductPricesEdit
            {
                BasePrice = new Interface.Products.ViewModels.Prices.ProductBasePrice { Value = 100m, Date = new DateTime(2026, 3, 2) }, SalePriceRecalculate = true,
                SalePrices = new List<Interface.Products.ViewModels.Prices.ProductSalePrice> { new Interface.Products.ViewModels.Prices.ProductSalePrice {
                    // Markup of 20% on the base price, with the sale price recalculated
                    // automatically.
                    Type = enumSalePriceType.PriceSalePrice1, LinkedWithBasePrice = true, AutomaticValue = true, PriceParameter = enumPriceParameter.typNarzut, ProfitPercent = 20m } }
            };
            Assert.Equal(HttpStatusCode.Created, Run(f.Controller<ProductPricesController>().Update("ZO1", edit)).StatusCode);
            // Base price 100 is stored, and "cena 1" becomes 100 × 1.20 = 120.
            f.Erp((factory, c) => Assert.Equal((100m, 120m), (factory.Towary[id].cenaBaz.cena, factory.Towary[id].GetCenaTowaru("cena 1").cena)));
        }

        [Fact]
        public void PriceList_IsReadWithDetails()
        {
            const string L = "dbo.essp_WS_PriceLists_";
            var controller = f.Controller<PriceListsController>();
            f.Db.Scalar(L + "IsExistByOid", 3);
            f.Db.Set(L + "Retrieve", new { Oid = 3, Code = "HURT", Description = "Hurtowy", Active = true, Priority = 2, MinimalPriority = 1, ConnectionType = 1, Type = 1 });
            // Both rows carry product Oid 10 and come back as one product with two prices, Value
            // then Percent.
            f.Db.Set(L + "RetrieveProductDetailsByPriceListOid", new { Oid = 10, Code = "T1", Name = "Towar", PriceType = 1, PriceKind = 0, Value = 5m, Currency = "PLN" },
                new { Oid = 10, Code = "T1", Name = "Towar", PriceType = 2, PriceKind = 0, Value = 3m, Currency = "%" });
            // No rows, so these sections of the price list stay empty.
            f.Db.Set(L + "RetrieveProductKindDetailsByPriceListOid");
            f.Db.Set(L + "RetrieveContractorDetailsByPriceListOid", new { Oid = 7, Code = "K1", Name = "Kontrahent" });
            f.Db.Set(L + "RetrieveContractorKindDetailsByPriceListOid");

            var priceList = Content<PriceList>(controller.Get(3));

            // ConnectionType 1 is read as OR.
            Assert.Equal(("HURT", enumPriceListConnectionType.OR), (priceList.Code, priceList.ConnectionType));
            Assert.True(new[] { enumPriceFactorType.Value, enumPriceFactorType.Percent }.SequenceEqual(priceList.Products.Single().Prices.Select(x => x.Type)));
            Assert.Equal("K1", priceList.Contractors.Single().Code);
            // The detail procedures receive the list id as PriceListOid.
            Assert.Equal(3, f.Db.Call(L + "RetrieveProductDetailsByPriceListOid")["PriceListOid"]);
            // SNC/PriceList is off in WebAPI.config: incremental sync of price lists answers 406.
            Assert.Equal(HttpStatusCode.NotAcceptable, Run(controller.IncrementalSync(new DateTime(2026, 1, 1))).StatusCode);
        }

        [Fact]
        public void ProductPhotos_AreListed()
        {
            var controller = f.Controller<ProductPhotosController>();
            // Code T1 resolves to 42 through this answer, and 42 is then passed on as ProductId.
            f.Db.Scalar(P + "IsExistByCode", 42);
            f.Db.Set("dbo.essp_WS_ProductPhotos_RetrieveByProductId", new { Oid = 1, Name = "front.png", Description = "Przód", CreateDate = new DateTime(2026, 1, 5) });

            var photos = Content<List<ProductPhotoListElement>>(controller.Get("T1"));

            Assert.Equal(("front.png", "Przód"), (photos.Single().Name, photos.Single().Description));
            Assert.Equal(42, f.Db.Call("dbo.essp_WS_ProductPhotos_RetrieveByProductId")["ProductId"]);
        }

        [Fact]
        public void ProductDimension_IsValidatedAndUpdated()
        {
            int id = f.AddProduct("DIM1");
            f.Db.Scalars["IsExistByOid"] = p => p["ProductOid"];
            // KOLOR is a known classification and ROZMIAR is not, so the second update below gets
            // 400.
            f.Db.Set(P + "RetrieveClassification", new { Oid = 1, Code = "KOLOR", Name = "Kolor", Type = 1 });
            // The update procedure reports 1.
            f.Db.Scalar(P + "UpdateDimensionByProductOid", 1);

            var result = f.Controller<ProductDimensionsController>().Update(id, new Dimension { Code = "KOLOR", Value = "Czerwony" });

            Assert.Equal(HttpStatusCode.Created, Run(result).StatusCode);
            var call = f.Db.Call(P + "UpdateDimensionByProductOid");
            Assert.Equal((id, "KOLOR", "Czerwony"), ((int)call["ProductOid"], (string)call["DimensionCode"], (string)call["DimensionValue"]));
            Assert.Equal(HttpStatusCode.BadRequest, Run(f.Controller<ProductDimensionsController>().Update(id, new Dimension { Code = "ROZMIAR", Value = "XL" })).StatusCode);

            // Version 2.0 reads the dimensions in the standardized format.
            f.Db.Set(P + "RetrieveDimensionsByProductOid", new { Code = "KOLOR", Name = "Kolor", Type = 1, Value = "Czerwony" });
            Assert.Equal("Czerwony", Content<List<Dimension>>(f.Controller<ProductDimensions2Controller>().Get(id)).Single().Value);
            // The version 2 controller passes IsStandard = true to the same procedure.
            Assert.Equal(true, f.Db.Call(P + "RetrieveDimensionsByProductOid")["IsStandard"]);
        }

        [Fact]
        public void CardIndex_FindByCode_BuildsTheQueryForTheErpDatabase()
        {
            // The card-index definition is read from Resources under the install directory named
            // in WebAPI.config.
            var file = Path.Combine(f.SerpDir, "Resources", CardIndexMetadataModel.Products.CardIndexDefinitionFileName + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The definition maps the view HM.ProductsCardIndexView with columns Id and Shortcut.
            File.WriteAllText(file, @"<CardIndexDefinition><ShemaName>HM</ShemaName><TableName>ProductsCardIndexView</TableName><ColumnDescriptions>
<ColumnDescriptionDTO><FieldName>Id</FieldName><FieldTypeName>System.Int32</FieldTypeName></ColumnDescriptionDTO>
<ColumnDescriptionDTO><FieldName>Shortcut</FieldName><FieldTypeName>System.String</FieldTypeName></ColumnDescriptionDTO></ColumnDescriptions></CardIndexDefinition>");
            // Fragment key that answers the classification-column query.
            f.Db.Set("STClasifications", new { ColumnName = "CF_Kolor", Symbol = "Kolor", Type = "System.String" });
            var controller = f.Controller<ProductsCardIndexController>();

            // Either a 500 or an exception from SqlClient or from type initialisation is accepted,
            // because only the query that was built is checked.
            try
            {
                // The ERP's SQL Server is not here: the query stops at SqlClient.
                Assert.Equal(HttpStatusCode.InternalServerError, Run(controller.GetAsync("T1", CancellationToken.None).Result).StatusCode);
            }
            catch (AggregateException ex) when (ex.InnerException?.GetType().Namespace?.StartsWith("Microsoft.Data") == true || ex.InnerException is TypeInitializationException)
            {
            }

            // FilterRepository is a singleton, so the query built during the request can be read
            // here.
            var query = f.Container.Resolve<FilterRepository>().CardIndexQueryDefinition;
            // The user id comes from the fixture's SessionUser.
            Assert.Contains("@UserId = 3", query.FullSql);
            // Carriage returns are removed so the check holds with either line ending; the code
            // filter becomes a parameterised Shortcut condition.
            Assert.Contains("FROM HM.ProductsCardIndexView AS PCX\nWHERE Shortcut = @Shortcut_0_0", query.FullSql.Replace("\r", ""));
            Assert.Contains(query.SqlParameters, p => "T1".Equals(p.Value));
        }

        [Fact]
        public void TriggerManagers_SwitchSyncTriggersBySncSettings()
        {
            // Each module's manager switches its triggers according to the SNC settings in the
            // fixture's config.
            foreach (var manager in f.Container.ResolveAll<IModuleTriggerManager>())
                manager.EnableDisableTriggers();

            var commands = string.Join("\n", f.Db.Calls.Select(c => c.Name));
            // With the fixture's settings, these five triggers are expected enabled; WS_PCLogs_AIU
            // is the only one in the SSCommon schema.
            foreach (var trigger in new[] { "WS_TWLogs_AD", "WS_TWLogs_AIU", "WS_PCLogs_AIU", "WS_CKCNLogs_AD", "WS_CKCNLogs_AIU" })
                Assert.Contains("ENABLE TRIGGER [" + (trigger == "WS_PCLogs_AIU" ? "SSCommon" : "HM") + "].[" + trigger + "]", commands);
            // And these five disabled, all in the HM schema.
            foreach (var trigger in new[] { "WS_TWCNLogs_AIU", "WS_CKLogs_AD", "WS_CKLogs_AIU", "WS_CKKPLogs_AD", "WS_CKKPLogs_AIU" })
                Assert.Contains("DISABLE TRIGGER [HM].[" + trigger + "]", commands);
        }
    }
}
