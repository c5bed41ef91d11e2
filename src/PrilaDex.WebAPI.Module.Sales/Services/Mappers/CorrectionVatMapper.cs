/*
 * Builds per-VAT-rate summary rows from document positions, either as plain totals of one position
 * list or as a correction's difference between "after" and "before" lists. Both overloads collect
 * distinct rates through the private VatRateMap key, order them by numeric rate then rate text,
 * and emit one DocumentSummary per rate. Only the first row gets the label text.
 */
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    public class CorrectionVatMapper : ICorrectionVatMapper
    {
        /// <summary>
        /// Returns null for a null list and an empty list for an empty one; sums stay unrounded,
        /// unlike the correction overload.
        /// </summary>
        public List<DocumentSummary> MapVat(List<DocumentPosition> positions, enumPriceKind priceKind, decimal currencyRate)
        {
            if (positions == null)
            {
                return null;
            }

            int index = 1;
            var result = new List<DocumentSummary>();
            // Distinct compares VatRateMap by VatRate text only, so positions sharing a VatRate
            // but differing in VatRateValue form one row, ordered by whichever VatRateValue came
            // first.
            foreach (var vatRate in positions
                .Select(x => new VatRateMap
                {
                    VatRate = x.VatRate,
                    VatRateValue = x.VatRateValue
                })
                .Distinct()
                .OrderBy(x => x.VatRateValue)
                .ThenBy(x => x.VatRate)
                )
            {
                var temp = new DocumentSummary()
                {
                    Text = index == 1 ? "W tym" : "",
                    VatRate = vatRate.VatRate
                };

                // Filtering by the text alone matches the Distinct key, so each position lands in
                // exactly one row.
                var posToCalc = positions.Where(x => x.VatRate == vatRate.VatRate);
                temp.NetValue = posToCalc.Sum(x => x.NetValue);
                // VAT is totalled from VatValuePLN, while net and gross use the positions' own
                // value fields.
                temp.VatValue = posToCalc.Sum(x => x.VatValuePLN);
                temp.GrossValue = posToCalc.Sum(x => x.GrossValue);

                index++;
                result.Add(temp);
            }

            return result;
        }

        /// <summary>
        /// Each row holds after-minus-before for one rate, rounded to 2 places with midpoint away
        /// from zero.
        /// </summary>
        public List<DocumentSummary> MapVat(List<DocumentPosition> before, List<DocumentPosition> after, enumPriceKind priceKind, decimal currencyRate)
        {
            var vatBefore = before.Select(x => new VatRateMap
            {
                VatRate = x.VatRate,
                VatRateValue = x.VatRateValue
            })
            .Distinct();

            var vatAfter = after.Select(x => new VatRateMap
            {
                VatRate = x.VatRate,
                VatRateValue = x.VatRateValue
            })
            .Distinct();

            List<VatRateMap> vatRates = new List<VatRateMap>();
            vatRates.AddRange(vatBefore);
            vatRates.AddRange(vatAfter);

            // Before entries were added first, so for a rate in both lists the before list's
            // VatRateValue sets the order.
            var vatList = vatRates.Distinct().ToList();

            int index = 1;
            var result = new List<DocumentSummary>();
            foreach (var vatRate in vatList
                .OrderBy(x => x.VatRateValue)
                .ThenBy(x => x.VatRate)
                )
            {
                var temp = new DocumentSummary()
                {
                    Text = index == 1 ? "W tym" : "",
                    VatRate = vatRate.VatRate
                };

                // E.g. rate "23" with before net 100.00 and after net 80.00 gives -20.00; a rate
                // only in before gives the negated before total.
                temp.NetValue = Math.Round(after.Where(x => x.VatRate == vatRate.VatRate).Sum(x => x.NetValue) - before.Where(x => x.VatRate == vatRate.VatRate).Sum(x => x.NetValue), 2, MidpointRounding.AwayFromZero);
                temp.VatValue = Math.Round(after.Where(x => x.VatRate == vatRate.VatRate).Sum(x => x.VatValuePLN) - before.Where(x => x.VatRate == vatRate.VatRate).Sum(x => x.VatValuePLN), 2, MidpointRounding.AwayFromZero);
                temp.GrossValue = Math.Round(after.Where(x => x.VatRate == vatRate.VatRate).Sum(x => x.GrossValue) - before.Where(x => x.VatRate == vatRate.VatRate).Sum(x => x.GrossValue), 2, MidpointRounding.AwayFromZero);

                index++;
                result.Add(temp);
            }

            return result;
        }

        /// <summary>
        /// Equality and hash both use only VatRate; a null VatRate hashes to 0 and equals another
        /// null.
        /// </summary>
        private class VatRateMap : IEquatable<VatRateMap>
        {
            public string VatRate { get; set; }
            public decimal VatRateValue { get; set; }

            public bool Equals(VatRateMap other)
            {
                return other != null && string.Equals(VatRate, other.VatRate);
            }

            public override int GetHashCode()
            {
                return VatRate?.GetHashCode() ?? 0;
            }
        }
    }
}
