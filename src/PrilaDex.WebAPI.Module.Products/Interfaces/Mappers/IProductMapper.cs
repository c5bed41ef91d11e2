using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Products.Models;
using System.Collections.Generic;
using VM = PrilaDex.WebAPI.Interface.Products.ViewModels;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    /// <summary>
    /// Maps database results (HMF objects and *Model types) to Web API view objects. Only the
    /// barcode overload taking productId maps in the other direction, from view objects back to
    /// database models. Overloads share names, so the argument's static type picks the mapping.
    /// </summary>
    public interface IProductMapper
    {
        // FromDB

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="tw">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        VM.Product Map(HMF.Objects.CTowar tw);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="model">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        VM.ProductListElement MapListElement(ProductListElementModel model);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<VM.ProductListElement> MapListElement(IEnumerable<ProductListElementModel> models);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<VM.ProductListElementWithSalePrices> MapListElement(IEnumerable<ProductListElementWithSalePricesModel> models);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<VM.ProductListElementWithDimensions> MapListElement(IEnumerable<ProductListElementWithDimensionsModel> models, IEnumerable<DimensionClassificationColumnNameModel> classifications);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="model">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        IncrementalSyncListElement<VM.ProductListElement> MapListElement(ProductIncrementalListElementModel model);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<IncrementalSyncListElement<VM.ProductListElement>> MapListElement(IEnumerable<ProductIncrementalListElementModel> models);

        /// <summary>
        /// Konwertuje obiekty widoku kodów kreskowych na modele bazy.
        /// </summary>
        /// <param name="model">Lista obiektów widoku kodów kreskowych.</param>
        /// <param name="productId">Identyfikator towaru.</param>
        /// <returns>Lista obiektów typu <see cref="ProductBarcodeModel"/>.</returns>

        List<ProductBarcodeModel> MapBarcode(IEnumerable<VM.ProductBarcode> model, int productId);

        /// <summary>
        /// Konwertuje obiekt HMF Barcode na obiekt widoku.
        /// </summary>
        /// <param name="model">Obiekt HMF Barcode.</param>
        /// <returns>Obiekt typu <see cref="VM.ProductBarcode"/>.</returns>
        VM.ProductBarcode MapBarcode(ProductBarcodeModel model);

        /// <summary>
        /// Konwertuje obiekt HMF Barcode na obiekt widoku.
        /// </summary>
        /// <param name="models">Lista obiektów HMF Barcode.</param>
        /// <returns>Lista obiektów typu <see cref="VM.ProductBarcode"/>.</returns>
        List<VM.ProductBarcode> MapBarcodes(IEnumerable<ProductBarcodeModel> models);

        /// <summary>
        /// Returns one VM.ProductBarcodes object for the whole set, unlike MapBarcodes, which
        /// returns a list with one view object per model.
        /// </summary>
        VM.ProductBarcodes MapBarcodesList(IEnumerable<ProductBarcodeModel> models);
        /// <summary>
        /// Builds a page of results. totalElementCount is passed separately from data, so the
        /// caller supplies the total count, and page, limitPerPage and orderByType are passed in
        /// rather than read from data.
        /// </summary>
        Page<VM.ProductListElement> MapPagedDocument(int page, int limitPerPage, enumOrderByType orderByType, IEnumerable<ProductListElementModel> data, int totalElementCount);
        Page<VM.ProductListElementWithSalePrices> MapPagedDocument(int page, int limitPerPage, enumOrderByType orderByType, IEnumerable<ProductListElementWithSalePricesModel> data, int totalElementCount);
        /// <summary>
        /// The dimensions variant also needs the classification column names, as its MapListElement
        /// overload does. Pass the same classifications set used for the query.
        /// </summary>
        Page<VM.ProductListElementWithDimensions> MapPagedDocument(int page, int limitPerPage, enumOrderByType orderByType, IEnumerable<ProductListElementWithDimensionsModel> data, int totalElementCount, IEnumerable<DimensionClassificationColumnNameModel> classifications);
        /// <summary>
        /// List form of MapLogisticField: one view object for each model.
        /// </summary>
        List<VM.ProductLogisticField> MapLogisticFields(IEnumerable<ProductLogisticFieldModel> models);
        VM.ProductLogisticField MapLogisticField(ProductLogisticFieldModel model);
    }
}
