using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.ViewModels;
using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Products.Interfaces
{
    /// <summary>
    /// Serwis operujący na produktach.
    /// </summary>
    public interface IProductService
    {
        /// <summary>
        /// Pobiera dane produktu.
        /// </summary>
        /// <param name="id">Id produktu.</param>
        /// <returns>Obiekt produktu.</returns>
        Product GetProduct(int id);

        /// <summary>
        /// Pobiera dane produktu.
        /// </summary>
        /// <param name="code">Kod produktu.</param>
        /// <returns>Obiekt produktu.</returns>
        Product GetProduct(string code);

        /// <summary>
        /// Pobiera produkt po kodzie kreskowym.
        /// </summary>
        /// <param name="barcode">Kod kreskowy.</param>
        /// <returns>Lista obiektów produktów.</returns>
        List<Product> GetProductsByBarcode(string barcode);

        /// <summary>
        /// Pobiera produkt powiązyny z podanym kodem CN.
        /// </summary>
        /// <param name="cn">Kod CN.</param>
        /// <returns>Lista obiektów produktów.</returns>
        List<Product> GetProductsByCN(string cn);

        /// <summary>
        /// Pobiera produkt o danej nazwie fiskalnej.
        /// </summary>
        /// <param name="fiscalName">Fiskalna nazwa produktu.</param>
        /// <returns>Lista obiektów produktów.</returns>
        List<Product> GetProductsByFiscalName(string fiscalName);

        /// <summary>
        /// Pobiera produkty o danym kodzie PKWiU.
        /// </summary>
        /// <param name="pkwiu">Kod PKWiU.</param>
        /// <returns>Lista obiektów produktów.</returns>
        List<Product> GetProductsByPKWiU(string pkwiu);

        /// <summary>
        /// Pobiera listę bazowych danych produktu.
        /// </summary>
        /// <returns>Lista obiektów produktu.</returns>
        List<ProductListElement> GetProductList();

        /// <summary>
        /// Pobiera listę bazowych danych produktu wraz z cenami sprzedażowymi.
        /// </summary>
        /// <returns>Lista obiektów produktu.</returns>
        List<ProductListElementWithSalePrices> GetProductListWithSalePrices();

        /// <summary>
        /// Pobiera listę bazowych danych produktu wraz z parametrami.
        /// </summary>
        /// <returns>Lista obiektów produktu.</returns>
        List<ProductListElementWithDimensions> GetProductListWithDimensions();



        /// <summary>
        /// To samo co <see cref="GetProductList"/>, ale z możliwością sortowania i filtrowania.
        /// </summary>
        /// <param name="criteria">Parametry filtra.</param>
        /// <returns>Lista obiektów produktu.</returns>
        List<ProductListElement> GetFiltered(ProductFilterCriteria criteria);

        /// <summary>
        /// <inheritdoc cref="GetFiltered"/>
        /// </summary>
        /// <param name="criteria">Parametry filtra.</param>
        /// <returns>Lista obiektów produktu.</returns>
        List<ProductListElementWithSalePrices> GetFilteredWithSalePrices(ProductFilterCriteria criteria);

        /// <summary>
        /// <inheritdoc cref="GetFiltered"/>
        /// </summary>
        /// <param name="criteria">Parametry filtra.</param>
        /// <returns>Lista obiektów produktu.</returns>
        List<ProductListElementWithDimensions> GetFilteredWithDimensions(ProductFilterCriteria criteria);

        /// <summary>
        /// Dodaje nowy produkt.
        /// </summary>
        /// <param name="product">Obiekt produktu.</param>
        /// <returns>Id dodanego produktu.</returns>
        int SaveNew(Product product);

        /// <summary>
        /// Aktualizuje produkt.
        /// </summary>
        /// <param name="product">Obiekt produktu.</param>
        /// <returns>Id produktu.</returns>
        int Update(Product product);



        /// <summary>
        /// Pobiera listę dostępnych markerów.
        /// </summary>
        /// <returns>Lista obiektów typu <see cref="Marker"/>.</returns>
        List<Marker> GetMarkers();

        /// <summary>
        /// Pobiera listę dostępnych rodzajów produktów.
        /// </summary>
        /// <returns>Lista obiektów typu <see cref="Kind"/>.</returns>
        List<Kind> GetKinds();

        /// <summary>
        /// Pobiera listę dostępnych katalogów produktów.
        /// </summary>
        /// <returns>Lista obiektów typu <see cref="Catalog"/>.</returns>
        List<Catalog> GetCatalogs();

        /// <summary>
        /// Pobiera listę klasyfikacji parametrów wraz z wartościami.
        /// </summary>
        /// <param name="productId">Id produktu.</param>
        /// <param name="standardizedFormat">Czy parametry mają być w uproszczonym formacie.</param>
        /// <returns>Lista obiektów produktu.</returns>
        List<Dimension> GetProductDimensions(int productId, bool standardizedFormat = false);

        /// <summary>
        /// Pobiera listę klasyfikacji parametrów wraz z wartościami.
        /// </summary>
        /// <param name="productCode">Kod produktu.</param>
        /// <param name="standardizedFormat">Czy parametry mają być w uproszczonym formacie.</param>
        /// <returns>Lista obiektów produktu.</returns>
        List<Dimension> GetProductDimensions(string productCode, bool standardizedFormat = false);

        /// <summary>
        /// Uaktualnia wartość pojedynczego parametru.
        /// </summary>
        /// <param name="productId">Id produktu.</param>
        /// <param name="productDimension">Obiekt produktu.</param>
        void UpdateDimension(int productId, Dimension productDimension);

        /// <summary>
        /// Uaktualnia wartość pojedynczego parametru.
        /// </summary>
        /// <param name="productCode">Kod produktu.</param>
        /// <param name="productDimension">Obiekt produktu.</param>
        void UpdateDimension(string productCode, Dimension productDimension);

        /// <summary>
        /// Uaktualnia wartość wielu parametrów.
        /// </summary>
        /// <param name="productId">Id produktu.</param>
        /// <param name="productDimensions">Lista obiektów produktu.</param>
        void UpdateDimensions(int productId, List<Dimension> productDimensions);

        /// <summary>
        /// Uaktualnia wartość wielu parametrów.
        /// </summary>
        /// <param name="productCode">Kod produktu.</param>
        /// <param name="productDimensions">Lista obiektów produktu.</param>
        void UpdateDimensions(string productCode, List<Dimension> productDimensions);

        /// <summary>
        /// Pobiera listę wszystkich aktywnych klasyfikacji parametrów produktów.
        /// </summary>
        List<DimensionClassification> GetDimensionClassifications();

        /// <summary>
        /// Incremental sync variant of GetProductList, keyed by the given date and time. Each
        /// element wraps a ProductListElement.
        /// </summary>
        List<IncrementalSyncListElement<ProductListElement>> GetIncrementalProductList(DateTime dateTime);
        /// <summary>
        /// Barcodes of one product looked up by id. The overload below takes the product code
        /// instead.
        /// </summary>
        ProductBarcodes GetBarcodes(int productId);
        ProductBarcodes GetBarcodes(string productCode);
        /// <summary>
        /// The write takes a plain list of ProductBarcode, while the read returns a ProductBarcodes
        /// object. A value read with GetBarcodes cannot be passed back here without conversion.
        /// </summary>
        void UpdateBarcodes(int productId, List<ProductBarcode> barcodeObject);
        void UpdateBarcodes(string productCode, List<ProductBarcode> barcodeObject);
        /// <summary>
        /// Filters by ProductCriteriaFilter. This is a separate path from GetFiltered, which takes
        /// ProductFilterCriteria, and the two criteria types are not interchangeable.
        /// </summary>
        List<ProductListElement> GetFilteredProducts(ProductCriteriaFilter filterObj);
        /// <summary>
        /// Returns one page of products. page and limitPerPage select the slice and orderByType
        /// sets the order. Keep the order the same across page requests, because changing it
        /// between pages can repeat or skip products.
        /// </summary>
        Page<ProductListElement> GetPagedDocument(int page, int limitPerPage, Interface.Enums.enumOrderByType orderByType);
        /// <summary>
        /// Paged variant that also carries sale prices. The parameters mean the same as in
        /// GetPagedDocument.
        /// </summary>
        Page<ProductListElementWithSalePrices> GetPagedDocumentWithSalePrices(int page, int limitPerPage, Interface.Enums.enumOrderByType orderBy);
        /// <summary>
        /// Paged variant that also carries dimensions. The parameters mean the same as in
        /// GetPagedDocument.
        /// </summary>
        Page<ProductListElementWithDimensions> GetPagedDocumentWithDimensions(int page, int limitPerPage, Interface.Enums.enumOrderByType orderBy);
        /// <summary>
        /// ProductCriteriaFilter counterpart of GetFilteredWithSalePrices. Use it when the caller
        /// holds that criteria type.
        /// </summary>
        List<ProductListElementWithSalePrices> GetFilteredProductsWithSalePrices(ProductCriteriaFilter filter);
        /// <summary>
        /// ProductCriteriaFilter counterpart of GetFilteredWithDimensions. Use it when the caller
        /// holds that criteria type.
        /// </summary>
        List<ProductListElementWithDimensions> GetFilteredProductsWithDimensions(ProductCriteriaFilter filter);
        /// <summary>
        /// Logistic fields of a product looked up by code. Here the code overload is declared
        /// before the id overload, the reverse of the other pairs.
        /// </summary>
        List<ProductLogisticField> GetLogisticFields(string productCode);
        List<ProductLogisticField> GetLogisticFields(int productId);
    }
}
