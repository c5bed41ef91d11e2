/*
 * Contract for the main product controller: reads by id, by code or with no key, incremental sync
 * from a date, criteria filtering, lookups by PKWiU, barcode, fiscal name and CN, adding and
 * updating a product, and listing markers, kinds and catalogs. Barcode and logistic field calls
 * are overloaded by int product id and by string code. Many reads come in three variants, plain,
 * with sale prices and with dimensions, across full lists, ProductFilterCriteria filters,
 * ProductCriteriaFilter filters and pages.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels;

namespace PrilaDex.WebAPI.Interface.Products.Interfaces
{
    /// <summary>
    /// Kontroler towarów.
    /// </summary>
    public interface IProductsController
    {
        IHttpActionResult Get(int id);
        IHttpActionResult Get(string code);
        IHttpActionResult Get();
        IHttpActionResult Get(bool salePrices);
        IHttpActionResult GetWithSalePrices();
        IHttpActionResult GetWithDimensions();
        IHttpActionResult IncrementalSync(DateTime dateFrom);
        /// <summary>
        /// The salePrices parameter defaults to false, so a call with criteria alone takes the
        /// false path.
        /// </summary>
        IHttpActionResult Filter(ProductFilterCriteria criteria, bool salePrices = false);
        IHttpActionResult FilterWithSalePrices(ProductFilterCriteria criteria);
        IHttpActionResult FilterWithDimensions(ProductFilterCriteria criteria);
        IHttpActionResult GetByPKWiU(string pkwiu);
        IHttpActionResult GetByBarcode(string barcode);
        IHttpActionResult GetByFiscalName(string fiscalName);
        IHttpActionResult GetByCN(string cn);
        IHttpActionResult AddNew(Product product);
        IHttpActionResult Update(Product product);
        IHttpActionResult GetMarkers();
        IHttpActionResult GetKinds();
        IHttpActionResult GetCatalogs();
        IHttpActionResult GetBarcodes(int productId);
        IHttpActionResult GetBarcodes(string productCode);
        IHttpActionResult UpdateBarcodes(int productId, List<ProductBarcode> barcodes);
        IHttpActionResult UpdateBarcodes(string productCode, List<ProductBarcode> barcodes);
        IHttpActionResult FilterSql(ProductCriteriaFilter criteriaFilter);
        /// <summary>
        /// Paged reads take a page number, a page size and an enumOrderByType ordering.
        /// </summary>
        IHttpActionResult GetPagedDocument(int page, int size, enumOrderByType orderBy);
        IHttpActionResult GetPageWithSalePrices(int page, int size, enumOrderByType orderBy);
        IHttpActionResult GetPageWithDimensions(int page, int size, enumOrderByType orderBy);
        IHttpActionResult FilterSqlWthSalePrices(ProductCriteriaFilter criteriaFilter);
        IHttpActionResult FilterSqlWthDimensions(ProductCriteriaFilter criteriaFilter);
        IHttpActionResult GetLogisticFields(int productId);
        IHttpActionResult GetLogisticFields(string productCode);
    }
}
