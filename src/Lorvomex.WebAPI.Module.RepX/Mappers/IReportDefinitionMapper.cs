/*
 * Converts stored report definition models into ReportDefinition view models, singly or as a list
 * built from any enumerable.
 */
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Models;
using System.Collections.Generic;

namespace Lorvomex.WebAPI.Module.RepX.Mappers
{
    public interface IReportDefinitionMapper
    {
        ReportDefinition Map(ReportDefinitionModel model);
        List<ReportDefinition> Map(IEnumerable<ReportDefinitionModel> models);
    }
}
