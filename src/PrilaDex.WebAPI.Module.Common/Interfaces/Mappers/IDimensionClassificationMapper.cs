/*
 * Maps dimension definition rows, which carry code, name, type and dictionary elements, to
 * DimensionClassification view models, list to list.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie definicji wymiarów.
    /// </summary>
    public partial interface IDimensionClassificationMapper
    {
        List<DimensionClassification> Map(List<DimensionClassificationModel> models);
    }
}
