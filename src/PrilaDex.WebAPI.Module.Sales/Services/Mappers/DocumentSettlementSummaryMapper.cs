/*
 * Totals sale report settlements per currency, producing one row with the summed total and
 * outstanding values for each currency.
 */
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    public class DocumentSettlementSummaryMapper : IDocumentSettlementSummaryMapper
    {
        public List<DocumentSettlementSummary> Map(IEnumerable<SaleReportSettlementModel> models)
        {
            if (models == null)
            {
                return null;
            }

            List<DocumentSettlementSummary> viewModels = new List<DocumentSettlementSummary>();
            // Empty or null currencies count as PLN, so settlements in "", "PLN" and "EUR" give
            // two rows, PLN and EUR, in order of first appearance. Null input yields null and
            // empty input an empty list.
            foreach (var group in models.GroupBy(x => string.IsNullOrEmpty(x.Currency) ? "PLN" : x.Currency))
            {
                DocumentSettlementSummary viewModel = new DocumentSettlementSummary();
                viewModel.Currency = group.Key;
                viewModel.LeftToPay = group.Sum(x => x.LeftToPay);
                viewModel.TotalValue = group.Sum(x => x.TotalValue);
                viewModels.Add(viewModel);
            }

            return viewModels;
        }
    }
}
