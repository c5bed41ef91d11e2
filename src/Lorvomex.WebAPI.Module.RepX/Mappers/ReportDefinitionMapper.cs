/*
 * Converts report definition models into ReportDefinition view models, either one at a time or as
 * a list.
 */
using System.Collections.Generic;

using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Models;

namespace Lorvomex.WebAPI.Module.RepX.Mappers;

public class ReportDefinitionMapper : IReportDefinitionMapper
{
    public ReportDefinition Map(ReportDefinitionModel model)
    {
        // A null model maps to null, so the list overload returns a null entry for each null item
        // in the input.
        if (model == null) return null;

        return new ReportDefinition
        {
            Id = model.Id,
            Name = model.Name,
            IsActive = model.IsActive,
            Location = model.Location
        };
    }
    
    public List<ReportDefinition> Map(IEnumerable<ReportDefinitionModel> models)
    {
        var result = new List<ReportDefinition>();
        // A null sequence gives an empty list rather than null, so callers can enumerate the
        // result without checking.
        if (models is null)
        {
            return result;
        }

        foreach (var model in models)
        {
            // Each item goes through the single-model overload, so both paths copy the same
            // fields.
            result.Add(Map(model));
        }
        return result;
    }
}
