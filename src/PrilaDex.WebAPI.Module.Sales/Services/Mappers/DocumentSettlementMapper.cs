/*
 * Maps sale report settlements to printable settlement rows, sorted so the largest DaysAfter comes
 * first.
 */
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    public class DocumentSettlementMapper : IDocumentSettlementMapper
    {
        /// <summary>
        /// Returns null for null input and an empty list for empty input; DaysAfter values 0, 30
        /// and 5 print as 30, 5, 0.
        /// </summary>
        public List<DocumentSettlement> Map(IEnumerable<SaleReportSettlementModel> models)
        {
            if (models == null)
            {
                return null;
            }

            List<DocumentSettlement> viewModels = new List<DocumentSettlement>();
            foreach (var model in models.OrderByDescending(x => x.DaysAfter))
            {
                viewModels.Add(Map(model));
            }

            return viewModels;
        }

        /// <summary>
        /// A null model is not guarded and throws on the first property read. An empty or null
        /// currency is shown as PLN, matching the summary grouping.
        /// </summary>
        public DocumentSettlement Map(SaleReportSettlementModel model)
        {
            return new DocumentSettlement()
            {
                DocumentNumber = model.DocumentNumber,
                IssueDate = model.IssueDate,
                MaturityDate = model.MaturityDate,
                DaysAfter = model.DaysAfter,
                Currency = string.IsNullOrEmpty(model.Currency) ? "PLN" : model.Currency,
                TotalValue = model.TotalValue,
                LeftToPay = model.LeftToPay
            };
        }
    }
}
