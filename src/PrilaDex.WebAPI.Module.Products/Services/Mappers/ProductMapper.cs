/*
 * Converts product data from the HMF object model and from query row models into the API's view
 * models, and converts barcode views back into models for saving. Map(CTowar) builds a full
 * Product: it copies scalar fields itself and hands prices, units, FK data, Intrastat data, kind,
 * VAT rate and set elements to injected sub-mappers. The list, incremental-sync, sale-price and
 * dimension overloads all reuse the single ProductListElementModel overload for the shared product
 * columns. The MapPagedDocument overloads wrap those list results in a Page. The class keeps no
 * state beyond the injected sub-mappers, so calls may come in any order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    /// <summary>
    /// Holds only read-only references to other mappers, so one instance can be reused for any
    /// number of calls.
    /// </summary>
    public class ProductMapper : IProductMapper
    {
        /// <summary>
        /// Used for the base price, which goes through MapBase, and for the purchase and
        /// calculation prices, which go through Map.
        /// </summary>
        private readonly IProductPriceMapper productPriceMapper;
        private readonly IProductUnitsOfMeasurementMapper productUnitsOfMeasurementMapper;
        private readonly IProductFKMapper productFKMapper;
        private readonly IProductIntrastatMapper productIntrastatMapper;
        /// <summary>
        /// Called only for the two set product types; no other product reads set elements.
        /// </summary>
        private readonly IProductSetElementMapper productSetElementMapper;
        private readonly IKindMapper kindMapper;
        private readonly IVatRateMapper vatRateMapper;

        /// <summary>
        /// Stores each dependency as given. Map(CTowar) calls every one of them, so each must be a
        /// real instance before that method runs, or the call throws NullReferenceException.
        /// </summary>
        public ProductMapper(
            IProductPriceMapper productPriceMapper,
            IProductUnitsOfMeasurementMapper productUnitsOfMeasurementMapper,
            IProductFKMapper productFKMapper,
            IProductIntrastatMapper productIntrastatMapper,
            IProductSetElementMapper productSetElementMapper,
            IKindMapper kindMapper,
            IVatRateMapper vatRateMapper)
        {
            this.productPriceMapper = productPriceMapper;
            this.productUnitsOfMeasurementMapper = productUnitsOfMeasurementMapper;
            this.productFKMapper = productFKMapper;
            this.productIntrastatMapper = productIntrastatMapper;
            this.productSetElementMapper = productSetElementMapper;
            this.kindMapper = kindMapper;
            this.vatRateMapper = vatRateMapper;
        }

        /// <summary>
        /// Maps PrilaDex.HMF.Objects.CTowar to PrilaDex.WebAPI.Interface.Products.ViewModels.Product
        /// </summary>
        /// <param name="tw">Object to map</param>
        /// <returns>Mapped object</returns>
        public Product Map(CTowar tw)
        {
            // An object whose id is 0 is treated like a missing one and yields null instead of an
            // empty Product.
            if (tw == null || tw.id == 0)
                return null;

            Product ret = new Product();

            ret.Id = tw.id;
            ret.Code = tw.kod;
            ret.Name = tw.nazwa;
            ret.Active = tw.aktywny;
            // Plain enum casts like this one and those below do not check the range. A stored
            // number that matches no member passes through as that raw numeric value.
            ret.Type = (enumProductType)tw.typ;
            ret.Barcode = tw.kodPaskowy;
            ret.PKWiU = tw.PKWiU;
            ret.CNFull = tw.PCNpelny;
            ret.CN = tw.PCN;
            ret.DeliveryScheme = (enumDeliverSchema)tw.szablonDost;
            ret.FiscalName = tw.nazwaFiskal;
            // A null fund object gives a null code rather than throwing.
            ret.AgriculturalPromotionFund = tw.funduszPR?.kod;
            ret.PriceNegotiation = tw.negocjacjaCen;
            ret.VAT50Minus = tw.vat50;
            ret.ReverseCharge = tw.odwrotneObciazenie;
            ret.SplitPayment = tw.mpp;
            // TryParse accepts a member name or a numeric string. A numeric string succeeds even
            // when no member has that value. Null, empty or unparsable text falls back to
            // Nieokreślone.
            if (enumJPK_V7ProductGroup.TryParse(tw.jpk_v7, out enumJPK_V7ProductGroup jpkV7)) 
            {
                ret.JPK_V7ProductGroup = jpkV7;
            }
            else
            {
                ret.JPK_V7ProductGroup = enumJPK_V7ProductGroup.Nieokreślone;
            }
            ret.PriceRounding = (enumPriceRounding)tw.zaokrCen;
            ret.PriceRecalculateType = (enumPriceRecalculateType)tw.przeliczCenSp;
            ret.SettlementMethod = (enumSettlementMethod)tw.metodaRozLIFO;
            ret.PriceParameter = (enumPriceParameter)tw.typParamCenMarza;
            ret.StaticSet = tw.czyKomplStaly;
            ret.PriceSetMode = tw.czyKomplSuma;
            ret.CollationSetMode = tw.czyKomplSkladowe;
            ret.CurrencyMode = tw.trybWalutowy;
            ret.CurrencyRateWithoutConversion = tw.kursWalBezPrzel;
            ret.CurrencyRate = tw.kursWal;
            ret.CurrencyConversion = tw.przelicznikWal;
            ret.CurrencyRateDate = tw.dataKursWal;
            ret.MinState = tw.stanMin;
            ret.MaxState = tw.stanMax;
            ret.Note = tw.notatka;
            ret.Marker = tw.znacznik;
            // The FK, units and Intrastat mappers receive the whole CTowar, because their data
            // comes from several of its fields.
            ret.FK = productFKMapper.Map(tw);
            ret.UnitsOfMeasurement = productUnitsOfMeasurementMapper.Map(tw);
            ret.Intrastat = productIntrastatMapper.Map(tw);
            // Only the base price goes through MapBase. The purchase prices and the other, excise
            // and duty calculations use the common Map overload.
            ret.BasePrice = productPriceMapper.MapBase(tw.cenaBaz);
            ret.PurchasePrice = productPriceMapper.Map(tw.cenaZak);
            ret.PurchasePriceInCurrency = productPriceMapper.Map(tw.cenaZakW);
            ret.CalcOther = productPriceMapper.Map(tw.kalkInne);
            ret.CalcExcise = productPriceMapper.Map(tw.kalkAkc);
            ret.CalcDuty = productPriceMapper.Map(tw.kalkClo);
            ret.Kind = kindMapper.Map(tw.rodzaj);
            ret.VatRate = vatRateMapper.Map(tw.stVAT);
            // For any other type, kompletTw is never read and SetElements is not assigned here.
            if (ret.Type == enumProductType.Kompletowany || ret.Type == enumProductType.Kompletujący) // Mapping SetElements only for CollectionSet / OptionalSets 
            {
                ret.SetElements = productSetElementMapper.Map(tw.kompletTw);
            }

            return ret;
        }

        /// <summary>
        /// Maps ProductListElementModel into Interface.Common.ViewModels.IncrementalSyncListElement`ProductListElement
        /// </summary>
        public Interface.Common.ViewModels.IncrementalSyncListElement<ProductListElement> MapListElement(ProductIncrementalListElementModel model)
        {
            // A null model yields null, so list callers get a null entry in the same position.
            if (model == null)
                return null;

            Interface.Common.ViewModels.IncrementalSyncListElement<ProductListElement> result = new Interface.Common.ViewModels.IncrementalSyncListElement<ProductListElement>();
            result.Id = model.Oid;
            result.ModifiedAt = model.ModifiedAt;
            // ModifyKind is cast without a range check, so an unknown code also counts as not
            // Deleted and is mapped in full.
            result.ModifyType = (enumIncrementalSyncModifyType)model.ModifyKind;
            // A deleted record carries only Id, ModifiedAt and ModifyType, and its Object is left
            // unset.
            if (result.ModifyType != enumIncrementalSyncModifyType.Deleted)
            {
                // The as-cast selects the single ProductListElementModel overload. Without it, the
                // argument's type would pick this same overload again and the method would recurse
                // without end. If the model is not a ProductListElementModel, the cast gives null
                // and Object ends up null.
                result.Object = this.MapListElement(model as ProductListElementModel);
            }

            return result;
        }

        /// <summary>
        /// Maps ProductListElementModel into ProductListElement
        /// </summary>
        /// <param name="model">ProductListElementModel</param>
        /// <returns>ProductListElement</returns>
        public ProductListElement MapListElement(ProductListElementModel model)
        {
            if (model == null)
                return null;

            ProductListElement result = new ProductListElement();
            result.Id = model.Oid;
            result.Code = model.Code;
            result.Name = model.Name;
            result.Active = model.Active;
            result.Unit = model.UM;
            result.DefaultUnit = model.DefaultUM;
            result.VatRate = model.VatRate;
            result.Barcode = model.Barcode;
            result.CN = model.CN;
            result.PKWiU = model.PKWiU;
            result.FiscalName = model.FiscalName;

            // Unlike the casts in Map(CTowar), an undefined type code gives a null Type instead of
            // a raw number. For example, a code with no enumProductType member yields Type = null.
            if (System.Enum.IsDefined(typeof(enumProductType), model.Type))
            {
                result.Type = (enumProductType)model.Type;
            }
            else
            {
                result.Type = null;
            }

            return result;
        }

        /// <summary>
        /// Maps IEnumerable`<ProductListElementModel> into List`<ProductListElement>
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public List<ProductListElement> MapListElement(IEnumerable<ProductListElementModel> models)
        {
            if (models == null)
                return null;

            List<ProductListElement> result = new List<ProductListElement>();
            // Order and count are kept, and a null model becomes a null entry.
            foreach (ProductListElementModel model in models)
            {
                result.Add(this.MapListElement(model));
            }

            return result;
        }

        /// <summary>
        /// Maps IEnumerable`ProductListElementWithSalePrices into List`ProductListElementWithSalePrices
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public List<ProductListElementWithSalePrices> MapListElement(IEnumerable<ProductListElementWithSalePricesModel> models)
        {
            if (models == null)
                return null;

            List<ProductListElementWithSalePrices> result = new List<ProductListElementWithSalePrices>();
            // The input holds one row per sale price, with the product columns repeated on each
            // row. GroupBy on Oid folds these into one element per product, in order of first
            // appearance. For example, rows (Oid 5, price A), (Oid 5, price B), (Oid 7, no price
            // link) give two elements: product 5 with two prices and product 7 with an empty list.
            foreach (var group in models.GroupBy(x => x.Oid))
            {
                // A group is never empty, so this is the group's first row, and that row alone
                // supplies the product fields.
                ProductListElementModel model = group.FirstOrDefault();
                ProductListElement baseListElement = this.MapListElement(model);
                result.Add(mapListElement(group, baseListElement));
            }
            return result;

            // Builds the priced element from the already mapped base element and from every row of
            // one product group.
            ProductListElementWithSalePrices mapListElement(IGrouping<int, ProductListElementWithSalePricesModel> group, ProductListElement element)
            {
                ProductListElementWithSalePrices result = new ProductListElementWithSalePrices(element);
                result.SalePrices = new List<ProductListElementSalePrice>();
                // Rows with no SalePriceLinkOid carry no price and are skipped. A product whose
                // rows all lack a link still gets a non-null, empty SalePrices list.
                foreach (var model in group.Where(x => x.SalePriceLinkOid.HasValue))
                {
                    ProductListElementSalePrice salePrice = new ProductListElementSalePrice();
                    // Unknown type codes fall back to Handlowa and unknown kind codes to Netto, so
                    // every price has a defined type and kind.
                    salePrice.Type = System.Enum.IsDefined(typeof(enumSalePriceType), model.SalePriceType) ? (enumSalePriceType)model.SalePriceType : enumSalePriceType.Handlowa;
                    salePrice.Kind = System.Enum.IsDefined(typeof(enumPriceKind), model.SalePriceKind) ? (enumPriceKind)model.SalePriceKind : enumPriceKind.Netto;
                    salePrice.Value = model.SalePriceValue;
                    salePrice.Currency = model.SalePriceCurrency;
                    result.SalePrices.Add(salePrice);
                }
                return result;
            }
        }

        /// <summary>
        /// Maps IEnumerable`<ProductIncrementalListElementModel> into List`<Interface.Common.ViewModels.IncrementalSyncListElement`<ProductListElement>>
        /// </summary>
        public List<Interface.Common.ViewModels.IncrementalSyncListElement<ProductListElement>> MapListElement(IEnumerable<ProductIncrementalListElementModel> models)
        {
            if (models == null)
                return null;

            List<Interface.Common.ViewModels.IncrementalSyncListElement<ProductListElement>> result = new List<Interface.Common.ViewModels.IncrementalSyncListElement<ProductListElement>>();
            // Each model goes through the incremental overload, so deleted records appear as
            // entries without an Object.
            foreach (ProductIncrementalListElementModel model in models)
            {
                result.Add(this.MapListElement(model));
            }

            return result;
        }

        /// <summary>
        /// Every element gets one Dimension per classification, read from the DataRow carried by
        /// its model. The classifications sequence is enumerated once per row, so it must be
        /// non-null whenever any row has a DataRow.
        /// </summary>
        public List<ProductListElementWithDimensions> MapListElement(IEnumerable<ProductListElementWithDimensionsModel> models, IEnumerable<DimensionClassificationColumnNameModel> classifications)
        {
            if (models == null)
                return null;

            List<ProductListElementWithDimensions> result = new List<ProductListElementWithDimensions>();
            foreach (ProductListElementWithDimensionsModel model in models)
            {
                // The as-cast picks the single-element overload for the shared product columns.
                // The DataRow is read separately for the dimension values.
                result.Add(mapListElement(model.DataRow, this.MapListElement(model as ProductListElementModel)));
            }

            return result;

            ProductListElementWithDimensions mapListElement(DataRow dataRow, ProductListElement element)
            {
                ProductListElementWithDimensions result = new ProductListElementWithDimensions(element);

                // With no DataRow there is nothing to read, so the element keeps the Dimensions
                // collection exactly as its constructor left it.
                if (dataRow == null)
                {
                    return result;
                }

                // A Dimension is added for each classification, in classification order, even when
                // its column is DBNull; in that case its Value stays unset.
                foreach (var classification in classifications)
                {
                    Interface.Common.ViewModels.Dimension dim = new Interface.Common.ViewModels.Dimension()
                    {
                        Code = classification.Code,
                        Name = classification.Name,
                        Type = classification.Type
                    };

                    // DataRow's string indexer throws when the table has no such column, so every
                    // ColumnName must be a column of the row's table.
                    if (dataRow[classification.ColumnName] != System.DBNull.Value)
                    {
                        dim.Value = System.Convert.ToString(dataRow[classification.ColumnName]);
                    }

                    // ColumnNameVal is optional. The null check short-circuits, so the row is
                    // never indexed with a null column name.
                    if (classification.ColumnNameVal is not null && dataRow[classification.ColumnNameVal] != System.DBNull.Value)
                    {
                        dim.DictionaryValue = System.Convert.ToString(dataRow[classification.ColumnNameVal]);
                    }

                    result.Dimensions.Add(dim);
                }

                return result;
            }
        }

        /// <summary>
        /// Mapuje model listy kodów kreskowych produktu na obiekt widoku ProductBarcodes
        /// </summary>
        /// <param name="models">Lista kodów</param>
        /// <returns>ProductBarcodes</returns>
        public ProductBarcodes MapBarcodesList(IEnumerable<ProductBarcodeModel> models)
        {
            // A null or empty sequence, or a null first element, yields null. Id and Code come
            // from the first model only, so all models are expected to belong to one product.
            var first = models?.FirstOrDefault();
            if (first == null)
                return null;

            ProductBarcodes barcodes = new ProductBarcodes();
            barcodes.Id = first.Oid;
            barcodes.Code = first.Code;
            barcodes.Barcodes = new List<ProductBarcode>();
            // The sequence is enumerated a second time here, so a lazily built query runs again. A
            // null element after the first one becomes a null entry through MapBarcode.
            foreach (var model in models)
            {
                barcodes.Barcodes.Add(this.MapBarcode(model));
            }
            return barcodes;
        }

        /// <summary>
        /// Mapuje listę modeli kodów kreskowych na listę obiektów widoku ProductBarcode
        /// </summary>
        /// <param name="models">Lista obiektów modelu</param>
        /// <returns>Lista obiektów ProductBarcode</returns>
        public List<ProductBarcode> MapBarcodes(IEnumerable<ProductBarcodeModel> models)
        {
            if (models == null)
                return null;

            // Each model is first mapped by MapBarcode, and that result is passed to the
            // ProductBarcode constructor that takes a ProductBarcode.
            return models.Select(x => new ProductBarcode(this.MapBarcode(x))).ToList();
        }

        /// <summary>
        /// Mapuje model kody kreskowego produktu na obiekt widoku ProductBarcode
        /// </summary>
        /// <param name="model">Model kodu</param>
        /// <returns>ProductBarcode</returns>
        public ProductBarcode MapBarcode(ProductBarcodeModel model)
        {
            if (model == null)
                return null;

            // UnitName and UnitOfMeasurement are filled here for display. The reverse MapBarcode
            // overload does not carry them back into the model.
            return new ProductBarcode()
            {
                UnitName = model.UnitName,
                Barcode = model.Barcode,
                UnitOfMeasurement = model.UnitOfMeasurement,
                UnitOfMeasurementGuid = model.UnitGuid,
                SendToKSeF = model.SendToKSeF
            };
        }

        /// <summary>
        /// Mapuje List'ę widoków kodów kreskowych produktu na List'ę modeli
        /// </summary>
        /// <param name="barcodes"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public List<ProductBarcodeModel> MapBarcode(IEnumerable<ProductBarcode> barcodes, int productId)
        {
            if (barcodes == null)
                return null;

            // Every model gets the given productId as Oid, whatever the view held.
            // UnitOfMeasurementGuid.Value throws InvalidOperationException when the Guid is null,
            // so each barcode must name its unit.
            return barcodes.Select(
                x => new ProductBarcodeModel()
                {
                    Oid = productId,
                    UnitGuid = x.UnitOfMeasurementGuid.Value,
                    Barcode = x.Barcode,
                    SendToKSeF = x.SendToKSeF
                }).ToList();
        }

        /// <summary>
        /// Maps  List`ProductListElementModel` to Page`ProductListElement
        /// </summary>
        /// <param name="page"></param>
        /// <param name="limitPerPage"></param>
        /// <param name="orderByType"></param>
        /// <param name="data"></param>
        /// <param name="totalElementCount"></param>
        /// <returns></returns>
        public Page<ProductListElement> MapPagedDocument(int page, int limitPerPage, enumOrderByType orderByType, IEnumerable<ProductListElementModel> data, int totalElementCount)
        {
            // Data is null when data is null. TotalItems is the caller's total across all pages,
            // not the number of mapped elements on this page.
            Page<ProductListElement> result = new Page<ProductListElement>()
            {
                Data = this.MapListElement(data),
                PageNumber = page,
                LimitPerPage = limitPerPage,
                OrderBy = orderByType,
                TotalItems = totalElementCount
            };

            return result;
        }

        /// <summary>
        /// Maps List`ProductListElementWithSalePrices` to Page`ProductListElementWithSalePrices
        /// </summary>
        /// <param name="page"></param>
        /// <param name="limitPerPage"></param>
        /// <param name="orderByType"></param>
        /// <param name="data"></param>
        /// <param name="totalElementCount"></param>
        /// <returns></returns>
        public Page<ProductListElementWithSalePrices> MapPagedDocument(int page, int limitPerPage, enumOrderByType orderByType, IEnumerable<ProductListElementWithSalePricesModel> data, int totalElementCount)
        {
            // Same paging wrap as above, except that grouping by Oid can make Data shorter than
            // the row count passed in.
            Page<ProductListElementWithSalePrices> result = new Page<ProductListElementWithSalePrices>()
            {
                Data = this.MapListElement(data),
                PageNumber = page,
                LimitPerPage = limitPerPage,
                OrderBy = orderByType,
                TotalItems = totalElementCount
            };

            return result;
        }

        public Page<ProductListElementWithDimensions> MapPagedDocument(int page, int limitPerPage, enumOrderByType orderByType, IEnumerable<ProductListElementWithDimensionsModel> data, int totalElementCount, IEnumerable<DimensionClassificationColumnNameModel> classifications)
        {
            // The classifications are passed through to the dimension list overload, which reads
            // them for every element.
            Page<ProductListElementWithDimensions> result = new Page<ProductListElementWithDimensions>()
            {
                Data = this.MapListElement(data, classifications),
                PageNumber = page,
                LimitPerPage = limitPerPage,
                OrderBy = orderByType,
                TotalItems = totalElementCount
            };

            return result;
        }

        /// <summary>
        /// Mapuje model pola logistycznego produktu na widok pola logistycznego produktu
        /// </summary>
        /// <param name="model">Model pola logistycznego produktu</param>
        /// <returns>Widok pola logistycznego produktu</returns>
        public ProductLogisticField MapLogisticField(ProductLogisticFieldModel model)
        {
            // Copies the four display fields one to one; a null model yields null.
            if (model == null)
                return null;

            return new ProductLogisticField()
            {
                UnitTypeName = model.UnitTypeName,
                Value = model.LogisticFieldValue,
                Unit = model.LogisticFieldUnit,
                Name = model.LogisticFieldName
            };
        }

        /// <summary>
        /// Mapuje modele pól logistycznych produktu na listę widoków pól logistycznych produktu
        /// </summary>
        /// <param name="models">Lista modeli pól logistycznych produktu</param>
        /// <returns>Lista widoków pól logistycznych produktu</returns>
        public List<ProductLogisticField> MapLogisticFields(IEnumerable<ProductLogisticFieldModel> models)
        {
            // Order and count are kept, and a null model becomes a null entry.
            if (models == null)
                return null;

            List<ProductLogisticField> result = new List<ProductLogisticField>();
            foreach (var model in models)
            {
                result.Add(this.MapLogisticField(model));
            }
            return result;
        }
    }
}
