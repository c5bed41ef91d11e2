/*
 * Converts between flat aspect rows and the nested document, position and split view models, where
 * each row holds one split with its position's values repeated. Rows are grouped by position Oid
 * to build positions. The reverse mapping writes one row per split with the position's fields
 * copied onto each.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Wiersze rozksięgowań (jeden na rozksięgowanie pozycji) ↔ aspekty pozycji.
    /// </summary>
    public class AspectMapper : IAspectMapper
    {
        public AspectDocument Map(List<AspectDocumentModel> models)
        {
            // The document Id comes from the first row, or is 0 for an empty list. Each Oid group
            // is cast to position rows, which works only if the document rows are position rows.
            if (models == null)
                return null;
            return new AspectDocument
            {
                Id = models.Select(x => x.DocumentOid).FirstOrDefault(),
                Positions = models.GroupBy(x => x.Oid).Select(x => Map(x.Cast<AspectPositionModel>().ToList())).ToList()
            };
        }

        public AspectPosition Map(List<AspectPositionModel> models)
        {
            // Position values come from the group's first row. Rows with neither a division Oid
            // nor a division GUID carry only the position and give no split, so a position without
            // divisions comes back with an empty split list.
            if (models == null || models.Count == 0)
                return null;
            var first = models[0];
            return new AspectPosition
            {
                Id = first.Oid,
                Quantity = first.Quantity,
                NetValue = first.NetValue,
                NetValuePLN = first.NetValuePLN,
                Splits = models.Where(x => x.DivisionOid != null || !string.IsNullOrEmpty(x.DivisionGuid)).Select(x => new AspectSplit
                {
                    Id = x.DivisionOid, Guid = x.DivisionGuid, Percent = x.DivisionPercent, Amount = x.DivisionAmount, Quantity = x.DivisionQuantity,
                    Dim0 = x.Dim0, Dim1 = x.Dim1, Dim2 = x.Dim2, Dim3 = x.Dim3, Dim4 = x.Dim4,
                    Dim5 = x.Dim5, Dim6 = x.Dim6, Dim7 = x.Dim7, Dim8 = x.Dim8, Dim9 = x.Dim9
                }).ToList()
            };
        }

        /// <summary>
        /// A position with no splits gives an empty list, so none of its own values is written as a
        /// row.
        /// </summary>
        public List<AspectPositionModel> Map(AspectPosition position)
        {
            if (position == null)
                return null;
            return (position.Splits ?? new List<AspectSplit>()).Select(x => new AspectPositionModel
            {
                Oid = position.Id, Quantity = position.Quantity, NetValue = position.NetValue, NetValuePLN = position.NetValuePLN,
                DivisionOid = x.Id, DivisionGuid = x.Guid, DivisionPercent = x.Percent, DivisionAmount = x.Amount, DivisionQuantity = x.Quantity,
                Dim0 = x.Dim0, Dim1 = x.Dim1, Dim2 = x.Dim2, Dim3 = x.Dim3, Dim4 = x.Dim4,
                Dim5 = x.Dim5, Dim6 = x.Dim6, Dim7 = x.Dim7, Dim8 = x.Dim8, Dim9 = x.Dim9
            }).ToList();
        }
    }
}
