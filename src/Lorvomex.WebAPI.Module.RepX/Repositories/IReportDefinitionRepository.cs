/*
 * Loads one report definition model by id, or all of them as a list.
 */
using Lorvomex.WebAPI.Module.RepX.Models;
using System.Collections.Generic;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    public interface IReportDefinitionRepository
    {
        ReportDefinitionModel Retrieve(int id);
        List<ReportDefinitionModel> RetrieveAll();
    }
}
