/*
 * Extends the dimension mapper with both directions for position-level dimensions:
 * PositionDimensionModel to PositionDimension and back.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    public partial interface IDimensionMapper
    {
        List<PositionDimension> Map(List<PositionDimensionModel> models);
        List<PositionDimensionModel> Map(List<PositionDimension> dimensions);
    }
}
