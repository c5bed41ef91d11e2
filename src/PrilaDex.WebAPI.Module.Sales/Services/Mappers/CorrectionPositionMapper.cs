/*
 * Builds the printable lines of a sales correction document from report rows that share a position
 * number. In each number, a row with Compensation true holds the state before the correction and a
 * row with Compensation false holds the state after it. Each list overload groups rows by No,
 * takes the first row of each kind, decides whether the group belongs to its section (before,
 * currency, VAT, quantity, price or after) and passes it to the single-group overload, which fills
 * a DocumentPosition. Amounts are rounded away from zero to 2 decimals and quantities to 4. A
 * printed difference is either subtracted directly or recomputed from price and quantity with the
 * after row's VAT rate, depending on priceKind. The description is a dimension value looked up for
 * the after row (or for the single row in MapAfter), falling back to that row's own Description.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    /// <summary>
    /// Has no fields; each method's result depends only on its arguments.
    /// </summary>
    public class CorrectionPositionMapper : ICorrectionPositionMapper
    {
        /// <summary>
        /// Returns the before-correction line for one position number. A group with a compensation
        /// row reproduces that row's values. A group without one is a position added by the
        /// correction, so it gets Id 0 and zero quantity and amounts, while keeping the after row's
        /// number, product, unit and VAT rate. The group must hold a non-compensation row, because
        /// that row's Oid and Description feed the description in both cases.
        /// </summary>
        public DocumentPosition MapBefore(IGrouping<int, SaleReportPositionModel> model, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (model is null)
            {
                return null;
            }

            // Only the first row of each kind is used; any further rows with the same No and flag
            // are ignored.
            var positionBefore = model.FirstOrDefault(x => x.Compensation);
            var positionAfter = model.FirstOrDefault(x => x.Compensation == false);

            var description = string.Empty;

            // The dimension lookup runs only when a dimension code is configured and dimensions
            // were passed. A null or empty lookup result falls through to the row's Description in
            // the next check.
            if (string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode) == false && positionDimensions != null)
            {
                description = positionDimensions?.Where(x => x.PositionOid == positionAfter.Oid).GetDimensionValue(settings.PositionDescriptionDimensionCode);
            }

            if (string.IsNullOrEmpty(description))
            {
                description = positionAfter.Description;
            }

            DocumentPosition result = new DocumentPosition();

            if (positionBefore != null)
            {
                result.Id = positionBefore.Oid;
                result.No = positionBefore.No;
                result.ProductId = positionBefore.ProductOid;

                result.Description = description;
                result.Quantity = Math.Round(positionBefore.Quantity, 4, MidpointRounding.AwayFromZero);
                result.UnitOfMeasurement = positionBefore.UnitOfMeasurement;

                result.PriceValuePLN = Math.Round(positionBefore.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
                result.PriceValue = Math.Round(positionBefore.PriceValue, 2, MidpointRounding.AwayFromZero);

                result.NetValuePLN = Math.Round(positionBefore.NetValuePLN, 2, MidpointRounding.AwayFromZero);
                result.NetValue = Math.Round(positionBefore.NetValue, 2, MidpointRounding.AwayFromZero);

                result.VatValuePLN = Math.Round(positionBefore.VatValuePLN, 2, MidpointRounding.AwayFromZero);
                // Currency VAT is taken as gross minus net rather than from a stored VAT field, so
                // the printed VAT matches the gross and net it came from: gross 123.00 and net
                // 100.00 give 23.00.
                result.VatValue = Math.Round(positionBefore.GrossValue - positionBefore.NetValue, 2, MidpointRounding.AwayFromZero);

                // PLN gross is built from PLN net plus PLN VAT, so the three PLN columns agree
                // before rounding.
                result.GrossValuePLN = Math.Round(positionBefore.NetValuePLN + positionBefore.VatValuePLN, 2, MidpointRounding.AwayFromZero);
                result.GrossValue = Math.Round(positionBefore.GrossValue, 2, MidpointRounding.AwayFromZero);

                result.VatRate = positionBefore.VatRate;
                result.VatRateValue = positionBefore.VatRateValue;

                result.BaseValue = Math.Round(positionBefore.BaseValue, 2, MidpointRounding.AwayFromZero);

                // Discount is the percentage by which the PLN price lies below BaseValue:
                // PriceValuePLN 80 and BaseValue 100 give (−0.8 + 1) × 100 = 20.00. A BaseValue of
                // zero or below yields 0, so the division never runs with a zero divisor.
                if (positionBefore.BaseValue > 0)
                {
                    result.DiscountPercentValue = Math.Round(((-positionBefore.PriceValuePLN / positionBefore.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    result.DiscountPercentValue = 0;
                }
            }
            else
            {
                // Id 0 marks a line with no before-correction row. Quantity and all amounts are
                // zero, so the line prints empty values for the previous state.
                result.Id = 0;
                result.No = positionAfter.No;
                result.ProductId = positionAfter.ProductOid;

                result.Description = description;
                result.Quantity = 0;
                result.UnitOfMeasurement = positionAfter.UnitOfMeasurement;

                result.PriceValuePLN = 0;
                result.PriceValue = 0;

                result.NetValuePLN = 0;
                result.NetValue = 0;

                result.VatValuePLN = 0;
                result.VatValue = 0;

                result.GrossValuePLN = 0;
                result.GrossValue = 0;

                result.VatRate = positionAfter.VatRate;
                result.VatRateValue = positionAfter.VatRateValue;
            }

            return result;
        }

        /// <summary>
        /// Emits one before line per position number, including numbers added by the correction, in
        /// the order each No first appears (GroupBy keeps first-occurrence order). A null input
        /// returns null and an empty input an empty list.
        /// </summary>
        public List<DocumentPosition> MapBefore(IEnumerable<SaleReportPositionModel> models, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (models is null)
            {
                return null;
            }

            List<DocumentPosition> result = new List<DocumentPosition>();

            var groupedModel = models.GroupBy(x => x.No);

            foreach (var model in groupedModel)
            {
                // Each group yields exactly one entry, because the single-group overload returns
                // null only for a null group.
                result.Add(this.MapBefore(model, positionDimensions, settings));
            }

            return result;
        }

        /// <summary>
        /// Builds a line holding after minus before for price, net, VAT and gross, in both currency
        /// and PLN, with the after row's quantity, unit and VAT rate. Both rows must be present,
        /// since both are read without null checks; the list overload calls this only when a
        /// compensation row exists. Example: PLN net 400 and VAT 92 before, PLN net 410 and VAT
        /// 94.30 after give GrossValuePLN 504.30 − 492.00 = 12.30.
        /// </summary>
        public DocumentPosition MapCurrency(IGrouping<int, SaleReportPositionModel> model, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (model is null)
            {
                return null;
            }

            var positionBefore = model.FirstOrDefault(x => x.Compensation);
            var positionAfter = model.FirstOrDefault(x => x.Compensation == false);

            var description = string.Empty;

            if (string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode) == false && positionDimensions != null)
            {
                description = positionDimensions?.Where(x => x.PositionOid == positionAfter.Oid).GetDimensionValue(settings.PositionDescriptionDimensionCode);
            }

            if (string.IsNullOrEmpty(description))
            {
                description = positionAfter.Description;
            }

            DocumentPosition result = new DocumentPosition();

            result.Id = positionAfter.Oid;
            result.No = positionAfter.No;
            result.ProductId = positionAfter.ProductOid;

            result.Description = description;
            result.Quantity = Math.Round(positionAfter.Quantity, 4, MidpointRounding.AwayFromZero);
            result.UnitOfMeasurement = positionAfter.UnitOfMeasurement;

            result.PriceValue = Math.Round(positionAfter.PriceValue - positionBefore.PriceValue, 2, MidpointRounding.AwayFromZero);
            result.PriceValuePLN = Math.Round(positionAfter.PriceValuePLN - positionBefore.PriceValuePLN, 2, MidpointRounding.AwayFromZero);


            result.VatRate = positionAfter.VatRate;
            result.VatRateValue = positionAfter.VatRateValue;
            result.NetValue = Math.Round(positionAfter.NetValue - positionBefore.NetValue, 2, MidpointRounding.AwayFromZero);
            result.NetValuePLN = Math.Round(positionAfter.NetValuePLN - positionBefore.NetValuePLN, 2, MidpointRounding.AwayFromZero);

            result.VatValuePLN = Math.Round(positionAfter.VatValuePLN - positionBefore.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            // Each side's VAT is rounded as gross minus net first and then subtracted, so each
            // side matches what its own before or after line prints. For example, 123.00 − 100.00
            // and 123.00 − 100.50 give 23.00 and 22.50, a difference of −0.50.
            var vatBefore = Math.Round(positionBefore.GrossValue - positionBefore.NetValue, 2, MidpointRounding.AwayFromZero);
            var vatAfter = Math.Round(positionAfter.GrossValue - positionAfter.NetValue, 2, MidpointRounding.AwayFromZero);
            result.VatValue = Math.Round(vatAfter - vatBefore, 2, MidpointRounding.AwayFromZero);

            // PLN gross on each side is net plus VAT in PLN, the same derivation the before and
            // after lines use.
            var grossValueBefore = positionBefore.NetValuePLN + positionBefore.VatValuePLN;
            result.GrossValuePLN = Math.Round(positionAfter.NetValuePLN + positionAfter.VatValuePLN - grossValueBefore, 2, MidpointRounding.AwayFromZero);
            result.GrossValue = Math.Round(positionAfter.GrossValue - positionBefore.GrossValue, 2, MidpointRounding.AwayFromZero);

            result.VatRate = positionAfter.VatRate;
            result.VatRateValue = positionAfter.VatRateValue;

            result.BaseValue = Math.Round(positionAfter.BaseValue, 2, MidpointRounding.AwayFromZero);

            // Discount here uses the after row's PLN price and BaseValue, whereas MapBefore uses
            // the before row's.
            if (positionAfter.BaseValue > 0)
            {
                result.DiscountPercentValue = Math.Round(((-positionAfter.PriceValuePLN / positionAfter.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                result.DiscountPercentValue = 0;
            }

            return result;
        }

        /// <summary>
        /// Selects groups that have a compensation row whose PLN VAT differs from the after row's
        /// while the currency gross is unchanged, meaning only the PLN side moved. Each such group
        /// yields one line. Groups without a compensation row, or where the currency gross also
        /// changed, are skipped. A null input returns null.
        /// </summary>
        public List<DocumentPosition> MapCurrency(IEnumerable<SaleReportPositionModel> models, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (models is null)
            {
                return null;
            }

            List<DocumentPosition> result = new List<DocumentPosition>();

            var groupedModel = models.GroupBy(x => x.No);

            foreach (var model in groupedModel)
            {
                var positionBefore = model.FirstOrDefault(x => x.Compensation);
                var positionAfter = model.FirstOrDefault(x => x.Compensation == false);

                if (positionBefore != null)
                {
                    if (positionBefore.VatValuePLN != positionAfter.VatValuePLN)
                    {
                        if (positionBefore.GrossValue == positionAfter.GrossValue)
                        {
                            result.Add(this.MapCurrency(model, priceKind, currencyRate, positionDimensions, settings));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns two lines for a position whose VAT rate changed. The first reverses the before
        /// row, using negated quantity and amounts and the before row's Id. The second re-enters
        /// the before row's quantity and price under the after row's VAT rate, with amounts
        /// recomputed. Both lines carry the after row's No, product and description. The
        /// compensation row must exist, because its fields are read directly.
        /// </summary>
        public List<DocumentPosition> MapVat(IGrouping<int, SaleReportPositionModel> model, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (model is null)
            {
                return null;
            }

            var positionBefore = model.FirstOrDefault(x => x.Compensation);
            var positionAfter = model.FirstOrDefault(x => x.Compensation == false);

            var description = string.Empty;

            if (string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode) == false && positionDimensions != null)
            {
                description = positionDimensions?.Where(x => x.PositionOid == positionAfter.Oid).GetDimensionValue(settings.PositionDescriptionDimensionCode);
            }

            if (string.IsNullOrEmpty(description))
            {
                description = positionAfter.Description;
            }

            List<DocumentPosition> result = new List<DocumentPosition>();

            DocumentPosition plus = new DocumentPosition();
            plus.Id = positionBefore.Oid;
            plus.No = positionAfter.No;
            plus.ProductId = positionAfter.ProductOid;

            plus.Description = description;
            // Every value is the before row's value negated rather than recomputed, so this line
            // and the before line sum to zero.
            plus.Quantity = Math.Round(-positionBefore.Quantity, 4, MidpointRounding.AwayFromZero);
            plus.UnitOfMeasurement = positionBefore.UnitOfMeasurement;

            plus.PriceValuePLN = Math.Round(-positionBefore.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
            plus.PriceValue = Math.Round(-positionBefore.PriceValue, 2, MidpointRounding.AwayFromZero);

            plus.NetValuePLN = Math.Round(-positionBefore.NetValuePLN, 2, MidpointRounding.AwayFromZero);
            plus.NetValue = Math.Round(-positionBefore.NetValue, 2, MidpointRounding.AwayFromZero);

            plus.VatValuePLN = Math.Round(-positionBefore.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            plus.VatValue = Math.Round(-(positionBefore.GrossValue - positionBefore.NetValue), 2, MidpointRounding.AwayFromZero);

            plus.GrossValuePLN = Math.Round(-(positionBefore.NetValuePLN + positionBefore.VatValuePLN), 2, MidpointRounding.AwayFromZero);
            plus.GrossValue = Math.Round(-positionBefore.GrossValue, 2, MidpointRounding.AwayFromZero);

            // The reversal keeps the before row's VAT rate, while the second line switches to the
            // after row's rate.
            plus.VatRate = positionBefore.VatRate;
            plus.VatRateValue = positionBefore.VatRateValue;

            plus.BaseValue = Math.Round(positionBefore.BaseValue, 2, MidpointRounding.AwayFromZero);

            if (positionBefore.BaseValue > 0)
            {
                plus.DiscountPercentValue = Math.Round(((-positionBefore.PriceValuePLN / positionBefore.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                plus.DiscountPercentValue = 0;
            }

            result.Add(plus);

            DocumentPosition minus = new DocumentPosition();
            minus.Id = positionAfter.Oid;
            minus.No = positionAfter.No;
            minus.ProductId = positionAfter.ProductOid;

            minus.Description = description;
            // Quantity and price come from the before row, so only the VAT rate differs from the
            // original line; the amounts below are recomputed, not copied.
            minus.Quantity = Math.Round(positionBefore.Quantity, 4, MidpointRounding.AwayFromZero);
            minus.UnitOfMeasurement = positionBefore.UnitOfMeasurement;

            minus.PriceValuePLN = Math.Round(positionBefore.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
            minus.PriceValue = Math.Round(positionBefore.PriceValue, 2, MidpointRounding.AwayFromZero);
            minus.VatRate = positionAfter.VatRate;
            minus.VatRateValue = positionAfter.VatRateValue;

            // With gross prices, VAT is extracted from the gross. Price 123.00 × quantity 2 gives
            // gross 246.00; 246.00 / 1.23 = 200.00, so VAT is 46.00 and net is 200.00.
            // VatRateValue is used as a fraction, 0.23 for 23%, in 1 + VatRateValue.
            if (priceKind == enumPriceKind.GROSS_PRICE)
            {
                minus.GrossValue = Math.Round(minus.PriceValue * minus.Quantity, 2, MidpointRounding.AwayFromZero);
                minus.VatValue = Math.Round(minus.GrossValue - Math.Round(minus.GrossValue / (1 + positionAfter.VatRateValue), 2, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero);
                minus.NetValue = minus.GrossValue - minus.VatValue;

                // PLN amounts start from the currency gross multiplied by currencyRate, not from
                // the row's PLN price, and VAT is extracted again from that PLN gross.
                minus.GrossValuePLN = Math.Round(currencyRate * minus.GrossValue, 2, MidpointRounding.AwayFromZero);
                minus.VatValuePLN = Math.Round(minus.GrossValuePLN - Math.Round(minus.GrossValuePLN / (1 + positionAfter.VatRateValue), 2, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero);
                minus.NetValuePLN = minus.GrossValuePLN - minus.VatValuePLN;
            }
            else
            {
                // With net prices, VAT is added on top. Price 100.00 × quantity 3 gives net
                // 300.00; at VatRateValue 0.08 that is VAT 24.00 and gross 324.00. With
                // currencyRate 4.30 the PLN side is net 1290.00, VAT 103.20 and gross 1393.20.
                minus.NetValue = Math.Round(minus.PriceValue * minus.Quantity, 2, MidpointRounding.AwayFromZero);
                minus.VatValue = Math.Round(positionAfter.VatRateValue * minus.NetValue, 2, MidpointRounding.AwayFromZero);
                minus.GrossValue = Math.Round(minus.NetValue + minus.VatValue, 2, MidpointRounding.AwayFromZero);

                minus.NetValuePLN = Math.Round(currencyRate * minus.NetValue, 2, MidpointRounding.AwayFromZero);
                minus.VatValuePLN = Math.Round(positionAfter.VatRateValue * minus.NetValuePLN, 2, MidpointRounding.AwayFromZero);
                minus.GrossValuePLN = Math.Round(minus.NetValuePLN + minus.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            }

            // Base value and discount for the second line come from the after row.
            minus.BaseValue = Math.Round(positionAfter.BaseValue, 2, MidpointRounding.AwayFromZero);

            if (positionAfter.BaseValue > 0)
            {
                minus.DiscountPercentValue = Math.Round(((-positionAfter.PriceValuePLN / positionAfter.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                minus.DiscountPercentValue = 0;
            }

            // The reversal line always precedes the re-priced line in the returned list.
            result.Add(minus);

            return result;
        }

        /// <summary>
        /// Takes groups whose compensation row has a different VatRate from the after row and
        /// appends both lines that each one returns. Every qualifying position therefore
        /// contributes two entries, in group order. Groups without a compensation row are skipped,
        /// and a null input returns null.
        /// </summary>
        public List<DocumentPosition> MapVat(IEnumerable<SaleReportPositionModel> models, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (models is null)
            {
                return null;
            }

            List<DocumentPosition> result = new List<DocumentPosition>();

            var groupedModel = models.GroupBy(x => x.No);

            foreach (var model in groupedModel)
            {
                var positionBefore = model.FirstOrDefault(x => x.Compensation);
                var positionAfter = model.FirstOrDefault(x => x.Compensation == false);

                if (positionBefore != null)
                {
                    if (positionBefore.VatRate != positionAfter.VatRate)
                    {
                        var results = this.MapVat(model, priceKind, currencyRate, positionDimensions, settings);

                        if (results != null && results.Count > 0)
                        {
                            result.AddRange(results);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// With a compensation row, builds a line for the change in quantity, priced at the before
        /// row's price and the after row's VAT rate, with amounts recomputed from that quantity
        /// difference. Without a compensation row the position is new, and its after row's values
        /// are copied with rounding.
        /// </summary>
        public DocumentPosition MapQuantity(IGrouping<int, SaleReportPositionModel> model, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (model is null)
            {
                return null;
            }

            var positionBefore = model.FirstOrDefault(x => x.Compensation);
            var positionAfter = model.FirstOrDefault(x => x.Compensation == false);

            var description = string.Empty;

            if (string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode) == false && positionDimensions != null)
            {
                description = positionDimensions?.Where(x => x.PositionOid == positionAfter.Oid).GetDimensionValue(settings.PositionDescriptionDimensionCode);
            }

            if (string.IsNullOrEmpty(description))
            {
                description = positionAfter.Description;
            }

            DocumentPosition result = new DocumentPosition();

            if (positionBefore != null)
            {
                result.Id = positionAfter.Oid;
                result.No = positionAfter.No;
                result.ProductId = positionAfter.ProductOid;

                result.Description = description;

                // When the unit changed, the two quantities cannot be subtracted directly. The
                // difference is taken in RecordQuantity and converted with the after row's
                // Quantity-per-RecordQuantity ratio: RecordQuantity 10 before and 12 after, with
                // after Quantity 24, give (12 − 10) × (24 / 12) = 4.0000.
                if (positionBefore.UnitOfMeasurement != positionAfter.UnitOfMeasurement)
                {
                    result.Quantity = Math.Round((positionAfter.RecordQuantity - positionBefore.RecordQuantity) * (positionAfter.Quantity / positionAfter.RecordQuantity), 4, MidpointRounding.AwayFromZero);
                }
                else
                {
                    // With the same unit this is a plain difference: 5 before and 8 after give 3,
                    // and a reduction gives a negative quantity.
                    result.Quantity = Math.Round(positionAfter.Quantity - positionBefore.Quantity, 4, MidpointRounding.AwayFromZero);
                }

                result.UnitOfMeasurement = positionAfter.UnitOfMeasurement;

                // The before price is kept so this line covers only the added or removed quantity;
                // a price change is reported separately by MapPrice.
                result.PriceValuePLN = Math.Round(positionBefore.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
                result.PriceValue = Math.Round(positionBefore.PriceValue, 2, MidpointRounding.AwayFromZero);

                result.VatRate = positionAfter.VatRate;
                result.VatRateValue = positionAfter.VatRateValue;

                // Uses the same gross or net split as MapVat, applied to the quantity difference;
                // a negative difference yields negative amounts.
                if (priceKind == enumPriceKind.GROSS_PRICE)
                {
                    result.GrossValue = Math.Round(result.PriceValue * result.Quantity, 2, MidpointRounding.AwayFromZero);
                    result.VatValue = Math.Round(result.GrossValue - Math.Round(result.GrossValue / (1 + positionAfter.VatRateValue), 2, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero);
                    result.NetValue = result.GrossValue - result.VatValue;

                    result.GrossValuePLN = Math.Round(currencyRate * result.GrossValue, 2, MidpointRounding.AwayFromZero);
                    result.VatValuePLN = Math.Round(result.GrossValuePLN - Math.Round(result.GrossValuePLN / (1 + positionAfter.VatRateValue), 2, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero);
                    result.NetValuePLN = result.GrossValuePLN - result.VatValuePLN;
                }
                else
                {
                    result.NetValue = Math.Round(result.PriceValue * result.Quantity, 2, MidpointRounding.AwayFromZero);
                    result.VatValue = Math.Round(positionAfter.VatRateValue * result.NetValue, 2, MidpointRounding.AwayFromZero);
                    result.GrossValue = Math.Round(result.NetValue + result.VatValue, 2, MidpointRounding.AwayFromZero);

                    result.NetValuePLN = Math.Round(currencyRate * result.NetValue, 2, MidpointRounding.AwayFromZero);
                    result.VatValuePLN = Math.Round(positionAfter.VatRateValue * result.NetValuePLN, 2, MidpointRounding.AwayFromZero);
                    result.GrossValuePLN = Math.Round(result.NetValuePLN + result.VatValuePLN, 2, MidpointRounding.AwayFromZero);
                }

                // Base value and discount come from the before row, matching the before price used
                // above.
                result.BaseValue = Math.Round(positionBefore.BaseValue, 2, MidpointRounding.AwayFromZero);

                if (positionBefore.BaseValue > 0)
                {
                    result.DiscountPercentValue = Math.Round(((-positionBefore.PriceValuePLN / positionBefore.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    result.DiscountPercentValue = 0;
                }
            }
            else
            {
                // Without a compensation row the whole after row is the change, so its values are
                // copied with rounding.
                result.Id = positionAfter.Oid;
                result.No = positionAfter.No;
                result.ProductId = positionAfter.ProductOid;

                result.Description = description;
                result.Quantity = Math.Round(positionAfter.Quantity, 4, MidpointRounding.AwayFromZero);
                result.UnitOfMeasurement = positionAfter.UnitOfMeasurement;

                result.PriceValuePLN = Math.Round(positionAfter.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
                result.PriceValue = Math.Round(positionAfter.PriceValue, 2, MidpointRounding.AwayFromZero);

                result.NetValuePLN = Math.Round(positionAfter.NetValuePLN, 2, MidpointRounding.AwayFromZero);
                result.NetValue = Math.Round(positionAfter.NetValue, 2, MidpointRounding.AwayFromZero);

                result.VatValuePLN = Math.Round(positionAfter.VatValuePLN, 2, MidpointRounding.AwayFromZero);
                result.VatValue = Math.Round(positionAfter.GrossValue - positionAfter.NetValue, 2, MidpointRounding.AwayFromZero);

                result.GrossValuePLN = Math.Round(positionAfter.NetValuePLN + positionAfter.VatValuePLN, 2, MidpointRounding.AwayFromZero);
                result.GrossValue = Math.Round(positionAfter.GrossValue, 2, MidpointRounding.AwayFromZero);

                result.VatRate = positionAfter.VatRate;

                result.BaseValue = Math.Round(positionAfter.BaseValue, 2, MidpointRounding.AwayFromZero);

                if (positionAfter.BaseValue > 0)
                {
                    result.DiscountPercentValue = Math.Round(((-positionAfter.PriceValuePLN / positionAfter.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    result.DiscountPercentValue = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Includes a group when it has no compensation row (a new position) or when quantity or
        /// unit differ between its two rows. The null check on positionBefore runs first, so the
        /// after row is never compared against a missing row.
        /// </summary>
        public List<DocumentPosition> MapQuantity(IEnumerable<SaleReportPositionModel> models, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (models is null)
            {
                return null;
            }

            List<DocumentPosition> result = new List<DocumentPosition>();


            foreach (var group in models.GroupBy(x => x.No))
            {
                var positionBefore = group.FirstOrDefault(x => x.Compensation);
                var positionAfter = group.FirstOrDefault(x => x.Compensation == false);

                if (positionBefore == null || positionBefore.Quantity != positionAfter.Quantity || positionBefore.UnitOfMeasurement != positionAfter.UnitOfMeasurement)
                {
                    result.Add(this.MapQuantity(group, priceKind, currencyRate, positionDimensions, settings));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a line for the price change: after price minus before price, applied to the after
        /// row's quantity and VAT rate, with amounts recomputed per priceKind. With net prices,
        /// 10.00 before and 12.50 after, quantity 4 and VatRateValue 0.23 give price 2.50, net
        /// 10.00, VAT 2.30 and gross 12.30, and PLN net is currencyRate × 10.00. The compensation
        /// row must exist.
        /// </summary>
        public DocumentPosition MapPrice(IGrouping<int, SaleReportPositionModel> model, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (model is null)
            {
                return null;
            }

            var positionBefore = model.FirstOrDefault(x => x.Compensation);
            var positionAfter = model.FirstOrDefault(x => x.Compensation == false);

            var description = string.Empty;

            if (string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode) == false && positionDimensions != null)
            {
                description = positionDimensions?.Where(x => x.PositionOid == positionAfter.Oid).GetDimensionValue(settings.PositionDescriptionDimensionCode);
            }

            if (string.IsNullOrEmpty(description))
            {
                description = positionAfter.Description;
            }

            DocumentPosition result = new DocumentPosition();

            result.Id = positionAfter.Oid;
            result.No = positionAfter.No;
            result.ProductId = positionAfter.ProductOid;

            result.Description = description;
            result.Quantity = Math.Round(positionAfter.Quantity, 4, MidpointRounding.AwayFromZero);
            result.UnitOfMeasurement = positionAfter.UnitOfMeasurement;

            result.PriceValuePLN = Math.Round(positionAfter.PriceValuePLN - positionBefore.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
            result.PriceValue = Math.Round(positionAfter.PriceValue - positionBefore.PriceValue, 2, MidpointRounding.AwayFromZero);

            result.VatRate = positionAfter.VatRate;
            result.VatRateValue = positionAfter.VatRateValue;

            result.BaseValue = Math.Round(positionAfter.BaseValue, 2, MidpointRounding.AwayFromZero);

            // Discount reflects the after row's PLN price against its BaseValue, not the price
            // difference.
            if (positionAfter.BaseValue > 0)
            {
                result.DiscountPercentValue = Math.Round(((-positionAfter.PriceValuePLN / positionAfter.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                result.DiscountPercentValue = 0;
            }

            if (priceKind == enumPriceKind.GROSS_PRICE)
            {
                result.GrossValue = Math.Round(result.PriceValue * result.Quantity, 2, MidpointRounding.AwayFromZero);
                result.VatValue = Math.Round(result.GrossValue - Math.Round(result.GrossValue / (1 + positionAfter.VatRateValue), 2, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero);
                result.NetValue = result.GrossValue - result.VatValue;

                result.GrossValuePLN = Math.Round(currencyRate * result.GrossValue, 2, MidpointRounding.AwayFromZero);
                result.VatValuePLN = Math.Round(result.GrossValuePLN - Math.Round(result.GrossValuePLN / (1 + positionAfter.VatRateValue), 2, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero);
                result.NetValuePLN = result.GrossValuePLN - result.VatValuePLN;
            }
            else
            {
                result.NetValue = Math.Round(result.PriceValue * result.Quantity, 2, MidpointRounding.AwayFromZero);
                result.VatValue = Math.Round(positionAfter.VatRateValue * result.NetValue, 2, MidpointRounding.AwayFromZero);
                result.GrossValue = Math.Round(result.NetValue + result.VatValue, 2, MidpointRounding.AwayFromZero);

                result.NetValuePLN = Math.Round(currencyRate * result.NetValue, 2, MidpointRounding.AwayFromZero);
                result.VatValuePLN = Math.Round(positionAfter.VatRateValue * result.NetValuePLN, 2, MidpointRounding.AwayFromZero);
                result.GrossValuePLN = Math.Round(result.NetValuePLN + result.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            }

            return result;
        }

        /// <summary>
        /// Includes groups with a compensation row whose currency PriceValue differs from the after
        /// row's; a change in PriceValuePLN alone does not qualify. A null input returns null.
        /// </summary>
        public List<DocumentPosition> MapPrice(IEnumerable<SaleReportPositionModel> models, enumPriceKind priceKind, decimal currencyRate, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (models is null)
            {
                return null;
            }

            List<DocumentPosition> result = new List<DocumentPosition>();


            foreach (var group in models.GroupBy(x => x.No))
            {
                var positionBefore = group.FirstOrDefault(x => x.Compensation);
                var positionAfter = group.FirstOrDefault(x => x.Compensation == false);

                if (positionBefore != null)
                {
                    if (positionBefore.PriceValue != positionAfter.PriceValue)
                    {
                        result.Add(this.MapPrice(group, priceKind, currencyRate, positionDimensions, settings));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Copies one after-correction row into a document line, with the same rounding and the
        /// same derived currency VAT and PLN gross as MapBefore. The dimension description is
        /// looked up by this row's own Oid.
        /// </summary>
        public DocumentPosition MapAfter(SaleReportPositionModel model, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (model is null)
            {
                return null;
            }

            var description = string.Empty;

            if (string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode) == false && positionDimensions != null)
            {
                description = positionDimensions?.Where(x => x.PositionOid == model.Oid).GetDimensionValue(settings.PositionDescriptionDimensionCode);
            }

            if (string.IsNullOrEmpty(description))
            {
                description = model.Description;
            }

            DocumentPosition result = new DocumentPosition();

            result.Id = model.Oid;
            result.No = model.No;
            result.ProductId = model.ProductOid;

            result.Description = description;
            result.Quantity = Math.Round(model.Quantity, 4, MidpointRounding.AwayFromZero);
            result.UnitOfMeasurement = model.UnitOfMeasurement;

            result.PriceValuePLN = Math.Round(model.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
            result.PriceValue = Math.Round(model.PriceValue, 2, MidpointRounding.AwayFromZero);

            result.NetValuePLN = Math.Round(model.NetValuePLN, 2, MidpointRounding.AwayFromZero);
            result.NetValue = Math.Round(model.NetValue, 2, MidpointRounding.AwayFromZero);

            result.VatValuePLN = Math.Round(model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            result.VatValue = Math.Round(model.GrossValue - model.NetValue, 2, MidpointRounding.AwayFromZero);

            result.GrossValuePLN = Math.Round(model.NetValuePLN + model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            result.GrossValue = Math.Round(model.GrossValue, 2, MidpointRounding.AwayFromZero);

            result.VatRate = model.VatRate;
            result.VatRateValue = model.VatRateValue;

            result.BaseValue = Math.Round(model.BaseValue, 2, MidpointRounding.AwayFromZero);

            if (model.BaseValue > 0)
            {
                result.DiscountPercentValue = Math.Round(((-model.PriceValuePLN / model.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                result.DiscountPercentValue = 0;
            }

            return result;
        }

        public List<DocumentPosition> MapAfter(IEnumerable<SaleReportPositionModel> models, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (models is null)
            {
                return null;
            }

            List<DocumentPosition> result = new List<DocumentPosition>();

            // Compensation rows are dropped and rows are not grouped, so each non-compensation row
            // yields one line in input order, even when several share a No.
            foreach (var model in models.Where(x => x.Compensation == false))
            {
                result.Add(this.MapAfter(model, positionDimensions, settings));
            }

            return result;
        }
    }
}
