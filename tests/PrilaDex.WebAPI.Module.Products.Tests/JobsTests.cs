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
    /// <summary>One test per products job (P1..P8), each through its controller as the container builds it.</summary>
    [Collection(ProductsCollection.Name)]
    public class JobsTests
    {
        private readonly ProductsFixture f;
        public JobsTests(ProductsFixture fixture) { f = fixture; f.Db.Reset(); }

        private const string P = "dbo.essp_WS_Products_";

        internal static HttpResponseMessage Run(IHttpActionResult result) => result.ExecuteAsync(CancellationToken.None).Result;
        internal static T Content<T>(IHttpActionResult result) => Assert.IsType<OkNegotiatedContentResult<T>>(result).Content;

        [Fact]
        public void P1_Product_IsReadFromErpAndDatabase()
        {
            int id = f.AddProduct("T1", tw => { tw.UstawKatalog(5); tw.GetCenaTowaru("cena 1").UstawCene(12.5m); });
            f.Db.Set(P + "RetrieveDimensionsByProductOid", new { Code = "KOLOR", Name = "Kolor", Type = 1, Value = "Czerwony", DictionaryValue = "CZ" });
            f.Db.Set(P + "RetrieveCatalogs", new { Oid = 5, ParentOid = (int?)null, Name = "Napoje" });
            f.Db.Set("dbo.essp_WS_PriceTypes_RetrieveSalePriceTypes", new { PriceType = 1, Name = "cena 1", Active = true }, new { PriceType = 2, Name = "cena 2", Active = false });
            var controller = f.Controller<ProductsController>();

            var product = Content<Product>(controller.Get(id));

            Assert.Equal("T1", product.Code);
            Assert.Equal("Napoje", product.Catalog.Name);
            Assert.Equal("CZ", product.Dimensions.Single().DictionaryValue);
            var price = Assert.Single(product.SalePrices);
            Assert.Equal((enumSalePriceType.PriceSalePrice1, 12.5m), (price.Type, price.Value));
            Assert.Equal(id, f.Db.Call(P + "RetrieveDimensionsByProductOid")["ProductOid"]);
            Assert.Equal(HttpStatusCode.NotFound, Run(controller.Get(id + 100)).StatusCode);
        }

        [Fact]
        public void P2_Product_IsCreatedInErpAndItsBarcodesWritten()
        {
            var unit = Guid.NewGuid();
            f.Db.Set("dbo.essp_WS_PriceTypes_RetrieveSalePriceTypes", new { PriceType = 1, Name = "cena 1", Active = true });
            f.Db.Scalar(P + "CheckProductBarcodesExists", 1);
            f.Db.Scalars["IsExistByOid"] = p => p["ProductOid"];
            f.Db.Scalar("dbo.essp_WS_UnitsOfMeasurement_IsExistByGuid", 1);
            var controller = f.Controller<ProductsController>();

            var result = controller.AddNew(new Product
            {
                Code = "NOWY", Name = "Nowy towar", Active = true, Type = enumProductType.GoodsAndMaterials, Marker = 2,
                VatRate = new VatRate { Code = "8%" }, Kind = new Kind { Code = "Towary" }, JPK_V7ProductGroup = enumJPK_V7ProductGroup.GTU_06,
                UnitsOfMeasurement = new ProductUnitsOfMeasurement { RecordUM = "szt" },
                SalePrices = new List<Interface.Products.ViewModels.Prices.ProductSalePrice> { new Interface.Products.ViewModels.Prices.ProductSalePrice { Type = enumSalePriceType.PriceSalePrice1, Value = 9.99m } }
            });

            var created = Assert.IsType<CreatedNegotiatedContentResult<Product>>(result);
            int id = created.Content.Id.Value;
            Assert.EndsWith("/api/Products/" + id + "?action=Get", created.Location.ToString());
            f.Erp((factory, c) =>
            {
                var tw = factory.Towary[id];
                Assert.Equal(("NOWY", "8%", "szt", "GTU_06", (short)2), (tw.kod, tw.stVAT.kod, tw.jm, tw.jpk_v7, tw.znacznik));
                Assert.Equal(9.99m, tw.GetCenaTowaru("cena 1").cena);
            });

            var barcodes = controller.UpdateBarcodes(id, new List<ProductBarcode> { new ProductBarcode { UnitOfMeasurementGuid = unit, Barcode = "590123", SendToKSeF = true } });

            var response = Run(barcodes);
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            Assert.Contains("/api/Products?action=GetBarcodes", response.Headers.Location.ToString());
            var call = f.Db.Call(P + "InsertOrUpdateBarcode");
            Assert.Equal((id, unit, "590123", true), ((int)call["ProductOid"], (Guid)call["UnitGuid"], (string)call["BarCode"], (bool)call["SendToKSeF"]));
        }
    }
}
