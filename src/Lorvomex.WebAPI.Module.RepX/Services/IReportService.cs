/*
 * Contract that lists report definitions and asynchronously produces a PDF for a report id, the
 * ids of the objects to print and the print data.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvomex.WebAPI.Module.RepX.Services;

public interface IReportService
{
	List<ReportDefinition> GetDefinitions();
	Task<PDF> GetPDF(int reportId, int[] objectIds, PrintData data);
}
