/*
 * Converts price data into API view models: single prices from HMF CCenaTowaru objects, sale price
 * lists from a CTowar, and flat database rows into list elements for sale prices, quantitative
 * discounts and individual discounts. The list overloads pass each element to a single-object
 * overload. The grouped overloads group rows by Oid, or by subject Oid, and take header fields
 * from the first row of each group. Quantitative discount tiers are sorted by quantity, and each
 * tier's upper bound is set from the next tier's lower bound. The class holds no state, so its
 * methods can be called in any order.
 */
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    public class ProductPriceMapper : IProductPriceMapper
    {
        /// <summary>
        /// Mapuje obiekt CCenaTowaru na ProductPrice
        /// </summary>
        public ProductPrice Map(HMF.Objects.CCenaTowaru ctw)
        {
            // A missing price maps to null, and the CTowar overload later strips such nulls from
            // its result.
            if (ctw == null)
                return null;

            return new ProductPrice
            {
                Value = ctw?.cena ?? 0.00m,
                Currency = ctw?.waluta.SafeNull()
            };
        }

        /// <summary>
        /// Mapuje obiekt CCenaTowaru na ProductBasePrice
        /// </summary>
        public ProductBasePrice MapBase(HMF.Objects.CCenaTowaru ctw)
        {
            if (ctw == null)
                return null;

            // Date falls back to DateTime.MinValue when no date is available, so callers can't
            // tell an undated price from one dated at the minimum.
            return new ProductBasePrice
            {
                Value = ctw?.cena ?? 0.00m,
                Currency = ctw?.waluta.SafeNull(),
                Date = ctw?.data ?? DateTime.MinValue
            };
        }

        /// <summary>
        /// Mapuje obiekt CCenaTowaru na ProductSalePrice
        /// </summary>
        public ProductSalePrice Map(HMF.Objects.CCenaTowaru ctw, enumSalePriceType type)
        {
            if (ctw == null)
                return null;

            // When source values are absent, Kind defaults to 0 and PriceParameter to 1. The
            // numeric codes are cast straight to enums without range checks, so an undefined code
            // passes through as an unnamed enum value.
            return new ProductSalePrice
            {
                Value = ctw?.cena ?? 0.00m,
                ProfitPercent = ctw?.marza ?? 0.00m,
                MarkupPercent = ctw?.narzut ?? 0.00m,
                Currency = ctw?.waluta.SafeNull(),
                Kind = (enumPriceKind)(ctw?.typCeny ?? 0),
                LinkedWithBasePrice = ctw?.powiazanieCeny ?? false,
                PriceParameter = (enumPriceParameter)(ctw?.typParam ?? 1),
                Type = type
            };
        }

        /// <summary>
        /// Mapuje towar (CTowar) na listę cen sprzedażowych (ProductSalePrice)
        /// </summary>
        public List<ProductSalePrice> Map(HMF.Objects.CTowar tw, IEnumerable<PriceTypeModel> types)
        {
            // A null product or a null type list returns null rather than an empty list.
            if (tw == null || types == null)
                return null;

            List<ProductSalePrice> prices = new List<ProductSalePrice>();

            // Only active price types whose PriceType number is a defined enumSalePriceType are
            // considered. Any other type is skipped silently.
            foreach (PriceTypeModel type in types.Where(x => x.Active))
                if (Enum.IsDefined(typeof(enumSalePriceType), type.PriceType))
                {
                    // The enum's description string is the key used to look up the price on the
                    // product through GetCenaTowaru. An empty description skips the type.
                    string desription = ((enumSalePriceType)type.PriceType).GetDescription();

                    if (!string.IsNullOrEmpty(desription))
                        prices.Add(Map(tw.GetCenaTowaru(desription), (enumSalePriceType)type.PriceType));
                }

            // Drops entries for which GetCenaTowaru gave no price, because Map returns null for a
            // null CCenaTowaru. The result therefore holds only the prices actually found.
            prices.RemoveAll(x => x == null);

            return prices;
        }

        /// <summary>
        /// Mapuje obiekt ProductPriceModel na ProductSalePriceBase.
        /// </summary>
        public ProductSalePriceBase Map(ProductPriceModel model)
        {
            if (model == null)
                return null;

            // Markup and Profit become MarkupPercent and ProfitPercent, and the integer codes are
            // cast to enums without range checks.
            return new ProductSalePriceBase
            {
                Type = (enumSalePriceType)model.Type,
                Kind = (enumPriceKind)model.Kind,
                LinkedWithBasePrice = model.LinkedWithBasePrice,
                PriceParameter = (enumPriceParameter)model.PriceParameter,
                Value = model.Value,
                Currency = model.Currency,
                MarkupPercent = model.Markup,
                ProfitPercent = model.Profit
            };
        }

        /// <summary>
        /// Mapuje listę obiektów ProductPriceModel na listę obiektów ProductSalePriceBase.
        /// </summary>
        public List<ProductSalePriceBase> Map(IEnumerable<ProductPriceModel> models)
        {
            // Null elements come back as null entries here, unlike the CTowar overload, which
            // removes them.
            if (models == null)
                return null;

            List<ProductSalePriceBase> prices = new List<ProductSalePriceBase>();

            foreach (ProductPriceModel model in models)
                prices.Add(Map(model));

            return prices;
        }

        /// <summary>
        /// Mapuje grupę obiektów ProductPriceExtModel na obiekt ProductPriceListElement.
        /// </summary>
        public ProductPriceListElement Map(IGrouping<int, ProductPriceExtModel> models)
        {
            // A null or empty group yields null. Otherwise the header fields come from the first
            // row, since every row in the group shares the same Oid.
            var model = models?.FirstOrDefault();

            if (model == null)
                return null;

            var value = new ProductPriceListElement
            {
                Id = model.Oid,
                Code = model.Code,
                Name = model.Name,
                Active = model.Active,
            };

            value.SalePrices = new List<ProductSalePriceBase> { };

            foreach (var item in models)
            {
                // The cast selects the ProductPriceModel overload, so each row in the group
                // becomes one sale price entry.
                value.SalePrices.Add(Map((ProductPriceModel)item));
            }

            return value;
        }

        /// <summary>
        /// Mapuje listę obiektów ProductPriceExtModel na listę obiektów ProductPriceListElement.
        /// </summary>
        public List<ProductPriceListElement> Map(IEnumerable<ProductPriceExtModel> models)
        {
            if (models == null)
                return null;

            List<ProductPriceListElement> value = new List<ProductPriceListElement>();

            // GroupBy keeps the order in which Oids first appear. For example, rows with Oids 5,
            // 5, 7 give two elements: the first holds two sale prices and the second holds one.
            foreach (var item in models.GroupBy(x => x.Oid))
                value.Add(Map(item));

            return value;
        }

        /// <summary>
        /// Mapuje obiekt PriceFactorModel na PriceFactor.
        /// </summary>
        public PriceFactor Map(PriceFactorModel model)
        {
            if (model == null)
                return null;

            // The boolean Type becomes Price when true and Discount when false.
            return new PriceFactor
            {
                Code = model.Code,
                PriceType = (enumPriceType)model.PriceType,
                Value = model.Value,
                Currency = model.Currency,
                Type = model.Type ? enumPriceFactorType.Price : enumPriceFactorType.Discount,
                PriceListId = model.PriceListOid,
                ProductId = model.ProductOid,
                ProductKindId = model.ProductKindOid,
                ContractorId = model.ContractorOid,
                ContractorKindId = model.ContractorKindOid,
                DepartmentId = model.DepartmentOid,
                Priority = model.Priority,
                MinimalPriority = model.MinimalPriority,
                ConnectionType = (enumPriceListConnectionType)model.ConnectionType,
                TimeLimited = model.TimeLimited
            };
        }

        /// <summary>
        /// Mapuje listę obiektów PriceFactorModel na listę obiektów PriceFactor.
        /// </summary>
        public List<PriceFactor> Map(IEnumerable<PriceFactorModel> models)
        {
            if (models == null)
                return null;

            List<PriceFactor> prices = new List<PriceFactor>();

            foreach (PriceFactorModel model in models)
                prices.Add(Map(model));

            return prices;
        }

        /// <summary>
        /// Mapuje grupę obiektów QuantitativeDiscountExtModel na obiekt QuantitativeDiscountListElement.
        /// </summary>
        public QuantitativeDiscountListElement Map(IGrouping<int, QuantitativeDiscountExtModel> models)
        {
            // A null or empty group yields null, and the header is taken from the first row of the
            // group.
            var model = models?.FirstOrDefault();

            if (model == null)
                return null;

            var value = new QuantitativeDiscountListElement
            {
                Id = model.Oid,
                Code = model.Code,
                Name = model.Name,
                Active = model.Active,
                Discounts = new List<QuantitativeDiscount>()
            };

            // i is the index of the last tier added, so the next row can close that tier.
            int i = 0;

            // Rows with quantities 10, 50 and 100 give the tiers 10–50, 50–100 and 100 onward, and
            // the last tier's QuantityTo is left unset. Equal quantities produce a tier whose
            // QuantityTo equals its QuantityFrom.
            foreach (var item in models.OrderBy(x => x.Quantity))
            {
                var discont = new QuantitativeDiscount();
                discont.Currency = item.Currency;
                // Here Type is an integer cast to enumPriceFactorType, whereas PriceFactorModel
                // stores it as a boolean.
                discont.Type = (enumPriceFactorType)item.Type;
                discont.Value = item.Value;
                discont.QuantityFrom = item.Quantity;

                // Closes the previous tier at the point where this tier starts.
                if (i > 0)
                    value.Discounts[i - 1].QuantityTo = item.Quantity;

                value.Discounts.Add(discont);

                i++;
            }

            return value;
        }

        /// <summary>
        /// Mapuje listę obiektów QuantitativeDiscountExtModel na listę obiektów QuantitativeDiscountListElement.
        /// </summary>
        public List<QuantitativeDiscountListElement> Map(IEnumerable<QuantitativeDiscountExtModel> models)
        {
            if (models == null)
                return null;

            List<QuantitativeDiscountListElement> value = new List<QuantitativeDiscountListElement>();

            // Each distinct Oid becomes one list element, in first-appearance order.
            foreach (var item in models.GroupBy(x => x.Oid))
                value.Add(Map(item));

            return value;
        }

        /// <summary>
        /// Mapuje listę obiektów QuantitativeDiscountModel na listę obiektów QuantitativeDiscount.
        /// </summary>
        public List<QuantitativeDiscount> Map(IEnumerable<QuantitativeDiscountModel> models)
        {
            if (models == null)
                return null;

            var value = new List<QuantitativeDiscount>();

            int i = 0;

            // Uses the same tiering as the grouped overload, but without a header. OrderBy is
            // stable, so rows with equal quantities keep their input order.
            foreach (var item in models.OrderBy(x => x.Quantity))
            {
                var discont = new QuantitativeDiscount();
                discont.Currency = item.Currency;
                discont.Type = (enumPriceFactorType)item.Type;
                discont.Value = item.Value;
                discont.QuantityFrom = item.Quantity;

                if (i > 0)
                    value[i - 1].QuantityTo = item.Quantity;

                value.Add(discont);

                i++;
            }

            return value;
        }

        /// <summary>
        /// Mapuje obiekt IndividualDiscountModel na IndividualDiscount.
        /// </summary>
        public IndividualDiscount Map(IndividualDiscountModel model)
        {
            if (model == null)
                return null;

            // The fields cross over: Price supplies the factor Type, and Type supplies
            // SubjectType.
            return new IndividualDiscount
            {
                Id = model.Oid,
                Code = model.Code,
                Name = model.Name,
                Active = model.Active,
                Type = (enumPriceFactorType)model.Price,
                SubjectType = (enumIndividualDiscountSubjectType)model.Type,
                Value = model.Value,
                Currency = model.Currency
            };
        }

        /// <summary>
        /// Mapuje listę obiektów IndividualDiscountModel na listę obiektów IndividualDiscount.
        /// </summary>
        public List<IndividualDiscount> Map(IEnumerable<IndividualDiscountModel> models)
        {
            if (models == null)
                return null;

            List<IndividualDiscount> value = new List<IndividualDiscount> { };

            foreach (var item in models)
            {
                value.Add(Map(item));
            }

            return value;
        }

        /// <summary>
        /// Mapuje grupę obiektów IndividualDiscountExtModel na obiekt IndividualDiscountListElement.
        /// </summary>
        public IndividualDiscountListElement Map(IGrouping<int, IndividualDiscountExtModel> models)
        {
            var model = models?.FirstOrDefault();

            if (model == null)
                return null;

            // The header describes the subject, a contractor or contractor kind, taken from the
            // first row's subject fields.
            var value = new IndividualDiscountListElement
            {
                Id = model.SubjectOid,
                Code = model.SubjectCode,
                Name = model.SubjectName,
                Active = model.SubjectActive,
                SubjectType = (enumIndividualDiscountSubjectType)model.SubjectType
            };

            value.IndividualDiscounts = new List<IndividualDiscount> { };

            foreach (var item in models)
            {
                // Built inline with the same field mapping as Map(IndividualDiscountModel),
                // including the Price/Type crossover.
                var element = new IndividualDiscount();
                element.Id = item.Oid;
                element.Code = item.Code;
                element.Name = item.Name;
                element.Active = item.Active;
                element.Value = item.Value;
                element.Currency = item.Currency;
                element.Type = (enumPriceFactorType)item.Price;
                element.SubjectType = (enumIndividualDiscountSubjectType)item.Type;

                value.IndividualDiscounts.Add(element);
            }

            return value;
        }

        /// <summary>
        /// Mapuje listę obiektów IndividualDiscountExtModel na listę obiektów IndividualDiscountListElement.
        /// </summary>
        public List<IndividualDiscountListElement> Map(IEnumerable<IndividualDiscountExtModel> models)
        {
            if (models == null)
                return null;

            var value = new List<IndividualDiscountListElement>();

            // Contractor groups come first, then contractor kind groups. Rows with any other
            // SubjectType are dropped. Grouping inside each type separately keeps a contractor and
            // a contractor kind with the same Oid in separate elements.
            foreach (var item in models.Where(x => x.SubjectType == (int)enumIndividualDiscountSubjectType.Contractor).GroupBy(x => x.SubjectOid))
                value.Add(Map(item));

            foreach (var item in models.Where(x => x.SubjectType == (int)enumIndividualDiscountSubjectType.ContractorKind).GroupBy(x => x.SubjectOid))
                value.Add(Map(item));

            return value;
        }

        /// <summary>
        /// Mapuje obiekt PriceCalculationCriteria na PriceCalculationResult.
        /// </summary>
        public PriceCalculationResult Map(PriceCalculationCriteria criteria)
        {
            if (criteria == null)
                return null;

            // Copies the request criteria into the result and starts Products as an empty list for
            // the caller to fill.
            var value = new PriceCalculationResult();
            value.DepartmentId = criteria.DepartmentId;
            value.ContractorId = criteria.ContractorId;
            value.Date = criteria.Date;
            value.PriceType = criteria.PriceType;
            value.Currency = criteria.Currency;
            value.Products = new List<PriceCalculationProductResult>();

            return value;
        }

        /// <summary>
        /// Mapuje listę obiektów PriceOrderModel na PriceOrderResult.
        /// </summary>
        public PriceOrderResult Map(IEnumerable<PriceOrderModel> models)
        {
            // A null or empty sequence yields null. Order-level fields come only from the first
            // row.
            var model = models?.FirstOrDefault();

            if (model == null)
                return null;

            var value = new PriceOrderResult();
            value.Department = model.Department;
            value.Date = model.IssueDate;
            value.Currency = model.Currency;
            // An undefined sale price code falls back to SalePrice instead of being cast
            // unchecked.
            if (Enum.IsDefined(typeof(enumSalePriceType), model.SalePriceType))
                value.SalePriceType = (enumSalePriceType)model.SalePriceType;
            else
                value.SalePriceType = enumSalePriceType.SalePrice;

            var contractor = new PriceOrderContractor
            {
                Id = model.BuyerOid,
                Code = model.BuyerCode
            };

            value.Contractor = contractor;
            value.Products = new List<PriceOrderProductResult>();

            // Each row becomes one product line. The order-level fields on later rows are ignored.
            foreach (var item in models)
            {
                var product = new PriceOrderProductResult();
                product.Id = item.ProductOid;
                product.Code = item.ProductCode;
                product.Price = item.Price;
                product.Quantity = item.Quantity;

                value.Products.Add(product);
            }

            return value;
        }
    }
}
