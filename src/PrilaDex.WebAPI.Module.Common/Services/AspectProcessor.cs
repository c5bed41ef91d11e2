/*
 * Recomputes how a position's net value is split across dimension combinations. AdjustSplits reads
 * the split values from the edit model and treats each one as a share of their total, according to
 * the split value type. It then writes new percent, PLN amount and quantity values for every split
 * onto the position. FillSplits gives new splits a GUID. Both methods change the position passed
 * in and return that same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Interfaces;

namespace PrilaDex.WebAPI.Module.Common.Services
{
    /// <summary>
    /// Przeliczanie rozksięgowań (aspektów) pozycji według sposobu podziału (procent, kwota, ilość).
    /// </summary>
    public class AspectProcessor : IAspectProcessor
    {
        /// <summary>Podział ilościowy tylko dla pozycji, której wartość netto równa się wartości netto PLN.</summary>
        public bool ValidateNetValuePLN(AspectPositionEdit aspectPosition, AspectPosition position)
        {
            // Only the position's two net values are compared; the edit model is not read, and a
            // null position gives false.
            return position != null && position.NetValue == position.NetValuePLN;
        }

        /// <summary>Wylicza procent, kwotę PLN i ilość każdego rozksięgowania z wartości podziału; ostatnie dostaje resztę zaokrągleń.</summary>
        public AspectPosition AdjustSplits(AspectPositionEdit aspectPosition, AspectPosition position)
        {
            // Null splits are dropped, so result indexes can differ from the input. A null edit
            // model or a null split list gives no splits.
            var splits = aspectPosition?.Splits?.Where(x => x != null).ToList() ?? new List<AspectSplit>();
            decimal total = splits.Sum(x => share(aspectPosition.SplitValueType, x));
            var result = new List<AspectSplit>();
            // Running remainders: each split subtracts what it received, so the last split gets
            // exactly what is left. The results then add up to the net value, 100 percent and the
            // full quantity despite rounding.
            decimal amountLeft = position.NetValuePLN, percentLeft = 100m, quantityLeft = position.Quantity;
            for (int i = 0; i < splits.Count; i++)
            {
                var split = splits[i];
                bool last = i == splits.Count - 1;
                // Example: percent splits of 1, 1 and 1 give a total of 3. On a net value of 100,
                // the first two splits get 33.33 as amount and 33.33 as percent, and the last gets
                // 33.34 of each. When the total is 0, every split except the last gets 0 and the
                // last takes everything.
                decimal part = total == 0 ? 0 : share(aspectPosition.SplitValueType, split) / total;
                var adjusted = copy(split);
                // Amounts and percents round to 2 decimals and quantities to 4.
                adjusted.Amount = last ? amountLeft : Math.Round(position.NetValuePLN * part, 2);
                adjusted.Percent = last ? percentLeft : Math.Round(100m * part, 2);
                adjusted.Quantity = last ? quantityLeft : Math.Round(position.Quantity * part, 4);
                amountLeft -= adjusted.Amount;
                percentLeft -= adjusted.Percent;
                quantityLeft -= adjusted.Quantity;
                result.Add(adjusted);
            }
            position.Splits = result;
            return position;
        }

        /// <summary>Nowym rozksięgowaniom (bez identyfikatora) nadaje identyfikator GUID.</summary>
        public AspectPosition FillSplits(AspectPositionEdit aspectPosition, AspectPosition position)
        {
            // Splits that already have a GUID keep it; the edit model is not read.
            foreach (var split in position.Splits ?? new List<AspectSplit>())
                if (string.IsNullOrEmpty(split.Guid))
                    split.Guid = Guid.NewGuid().ToString();
            return position;
        }

        /// <summary>
        /// Any type other than Amount or Quantity is read as a percent.
        /// </summary>
        private static decimal share(enumSplitValueType type, AspectSplit split)
        {
            switch (type)
            {
                case enumSplitValueType.Amount: return split.Amount;
                case enumSplitValueType.Quantity: return split.Quantity;
                default: return split.Percent;
            }
        }

        /// <summary>
        /// AdjustSplits works on these copies, so the edit model's own split objects are left
        /// unchanged. Identifiers and all ten dimension fields are carried across.
        /// </summary>
        private static AspectSplit copy(AspectSplit split)
        {
            return new AspectSplit
            {
                Id = split.Id, Guid = split.Guid, Percent = split.Percent, Amount = split.Amount, Quantity = split.Quantity,
                Dim0 = split.Dim0, Dim1 = split.Dim1, Dim2 = split.Dim2, Dim3 = split.Dim3, Dim4 = split.Dim4,
                Dim5 = split.Dim5, Dim6 = split.Dim6, Dim7 = split.Dim7, Dim8 = split.Dim8, Dim9 = split.Dim9
            };
        }
    }
}
